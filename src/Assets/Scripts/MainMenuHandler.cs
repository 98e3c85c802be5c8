using UnityEngine;

// The main menu's buttons and pages, in the "MainMenuButton" scene.
public class MainMenuHandler : MonoBehaviour
{
}
