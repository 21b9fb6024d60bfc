using UnityEngine;

public class Conversation : MonoBehaviour {

	public GameObject conversationPanel;
	public UI_Controller UI;

	void Start () {
		if(Common.startConversation){
			BeginConversation();
		}
	}

	public void BeginConversation () {
		conversationPanel.SetActive(true);
	}

	public void EndConversation () {
		if(conversationPanel.activeSelf){
			conversationPanel.SetActive(false);
			if(Common.startEndConversationResult){
				UI.EndConversationGameResultUI();
			}else{
				UI.ConversationEndGameStart();
			}
		}
	}
}
