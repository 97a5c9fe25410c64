using UnityEngine;

public partial class GamePlay : MonoBehaviour {

	//the scenes GamePlay leaves for, by their build numbers (GlobalSettings.scene...)
	public enum Scenes {
		MAIN_MENU = GlobalSettings.sceneStart,
		INGAME = GlobalSettings.sceneMain,
		SHOP = GlobalSettings.sceneShop,
		SPIN_BONUS = GlobalSettings.sceneGift
	}

	private void ToScene( Scenes scene ) {
		ToScene( (int)scene );
	}

	private void ToScene( int sceneIndex ) {
		Application.LoadLevel( sceneIndex );
	}

	//Android: the Play Games leaderboard button is one of the end game buttons
	private void ArrangeEndGameButtonsBasedOnDevice() {
		Helpers.ShowItem( gameOverLeaderboardButtonAndroid );
	}

	//Android: the pause popup has no leaderboard button (HidePopup shows it again)
	private void OnPauseOffsetGameOverButtonsAndroid() {
		Helpers.HideItem( gameOverLeaderboardButtonAndroid );
	}
}
