using UnityEngine;

/// <summary>
/// The main menu on "6. UI Root (2D)": which screen is showing. It starts the games service, whose
/// buttons go under its Menu Buttons.
/// </summary>
public class mmController : MonoBehaviour {
	public enum MenuState {
		MainMenu
	}

	public MenuState menuState = MenuState.MainMenu;

	void Start() {
		GPGSHelper.Initialize();
	}
}
