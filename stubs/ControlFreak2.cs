// Stand-in for the ControlFreak2 touch input package: only the touch count TouchController reads,
// answered by the stand-in Input.
namespace ControlFreak2
{
    public static class CF2Input
    {
        public static int touchCount => UnityEngine.Input.touchCount;
    }
}
