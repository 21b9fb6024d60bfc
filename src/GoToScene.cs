/*
 * Loads the scene named in sceneName when GoToSceneMove is called, first playing the Loading
 * object's start animation if one exists; the buttonTwice guard makes later calls on the same
 * instance do nothing.
 */
using UnityEngine;
using System.Collections;



public class GoToScene : MonoBehaviour {

	public string sceneName;
	Animator loadScreen;

	bool buttonTwice;

	void Start () {
		if(GameObject.Find("Loading") != null){
			loadScreen = GameObject.Find("Loading").GetComponent<Animator>();
		}
	}
	
	public void GoToSceneMove(){
		StartCoroutine(NextScene(sceneName));
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
		
		// timeScale goes back to 1 because WaitForSeconds in NextScene counts scaled time, and
		// with a paused timeScale of 0 its one-second wait would not end.
		if(GameObject.Find("PoolBoss") != null){
			Time.timeScale = 1;
			Common.GameProgress = false;
			Common.GameProgressPlayer = false;
			Common.startConversation = false;
			Common.startEndConversation = false;
			Common.startEndConversationResult = false;
			Common.GamePause = false;
			Common.buttonTwice = true;
		}
	}

	IEnumerator NextScene (string sceneName){
		if(buttonTwice == false){
			buttonTwice = true;
			
			if(GameObject.Find("Loading") != null){
				loadScreen.SetTrigger("LoadStart");
				yield return new WaitForSeconds(1);
			}
			
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
			while (!async.isDone) {
				float p = async.progress * 100;
				float pRounded = Mathf.RoundToInt(p);
				Debug.Log(pRounded * 0.01f);
				
				yield return true;
			}
		}
	}


}
