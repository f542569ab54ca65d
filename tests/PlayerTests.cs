using UnityEngine;
using Xunit;

// The player's side: health, the terrain alert and the touch controls.
public class PlayerTests : Hunt
{
    [Fact]
    public void DragTurnsTheCamera()
    {
        Transform camera = Make("camera").transform;
        camera.gameObject.AddComponent<Touch_Custom>();
        Input.touches = new[] { new Touch { deltaPosition = new Vector2(0, 3) } };

        Run(1 / 30f);
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-1, 0, 0) * Vector3.forward), 0, 0.001f);
        Run(10);
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-80, 0, 0) * Vector3.forward), 0, 0.001f);

        Input.touches = new Touch[0];
        Input.axes["Mouse X"] = 3;
        Run(1 / 30f);
        Input.axes.Clear();
        Assert.InRange(Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.Euler(-80, 1, 0) * Vector3.forward), 0, 0.001f);
    }
}
