using UnityEngine;

/// <summary>
/// The main menu: it sets the level and the gun the player picks, which GamManager reads.
/// </summary>
public class MenuMain : MonoBehaviour {
    public static int currentLevel;
    public static int SelectedGun;
}
