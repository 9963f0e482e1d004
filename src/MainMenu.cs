using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers. The scene names must be listed in the build settings, or loading fails.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Sprites para el cambio de texto
	public Sprite[] textosN;  
	public Sprite[] textosH;
	public Image[] textosImg;
	
	 // Funciones para los botones del main menu
	 public void loadScene() {
	 	SceneManager.LoadScene("Level1");
	 }

	 public void quitGame()  {
	 	Application.Quit();
	 }
	
	 public void credits() {
	 	SceneManager.LoadScene("Credits");
	 }
}
