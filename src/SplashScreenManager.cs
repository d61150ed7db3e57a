/*
 * Plays the splashName movie full screen with hidden controls, then starts loading sceneName
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour {

    public string sceneName;
    public string splashName;
	void Start () {

        Handheld.PlayFullScreenMovie(splashName, Color.black, FullScreenMovieControlMode.Hidden);



        SceneManager.LoadSceneAsync(sceneName);


    }
	
	
}
