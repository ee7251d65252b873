/*
 * Runs a loading screen that fills an Image bar. A fake progress rises by 0.5 per second, and once
 * the bar passes 0.2 the scene named in _menu.scena_po_medziscene starts loading in the
 * background. Scene activation waits until the real load reaches 0.9 and the shown bar reaches 1,
 * so the bar fills completely before the switch.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class preloader_skript : MonoBehaviour {
	
	bool spustene;
	float progress_fake;
	float progress_zobrazeny;
	float progress;
	float akoze_nahrava_do = 0.2f;
	Image bar;
	
	void Start () {
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		AudioListener.volume = 1;
		spustene = false;
		bar = GameObject.Find("Canvas/bar").GetComponent<Image>();
		LeanTween.cancelAll();
	}
	
	void Update () {
		
		if(!spustene && bar.fillAmount>akoze_nahrava_do){
			

				spustene = true;
				StartCoroutine(AsynchronousLoad(_menu.scena_po_medziscene));

		}
		
		progress_fake+=Time.deltaTime*0.5f;
		progress_zobrazeny = progress_fake;
		if (  progress < progress_fake &&  progress > akoze_nahrava_do ){
			progress_zobrazeny = progress;
		}

		bar.fillAmount = progress_zobrazeny;
		
	}

	IEnumerator AsynchronousLoad (string scene){
	    yield return null;
	    AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
	    ao.allowSceneActivation = false;
	    while (!ao.isDone){        
				// While activation is held back, Unity stops load progress at 0.9, so dividing by
				// 0.9 maps it onto 0 to 1.
				progress = Mathf.Clamp01(ao.progress / 0.9f);
				if (ao.progress == 0.9f && progress_zobrazeny >= 1){
					ao.allowSceneActivation = true;
				}       
	        yield return null;
	    }
	}


}
