/*
 * Loads per-play star counts from PlayerPrefs keys "play_<game>_<play>" into a [game,20] array.
 * Missing keys are seeded with 0 for game 0 and game 1's first play, and with -1 for every other
 * play.
 */
using UnityEngine;

public class PlayHandler : MonoBehaviour {

	public PlayHandler() {
			
	}

	public int[,] Loader(int gameCount, int[,]stars){
		for(int i = 0; i < gameCount; i++){
			for(int j = 0; j < 20; j++){
				string s = "play_"+i+"_"+j;
				if(PlayerPrefs.HasKey(s)){
					stars[i,j] = PlayerPrefs.GetInt(s);
				}else{
					if(i == 0 || (i == 1 && j == 0)){
						PlayerPrefs.SetInt(s, 0);
						stars[i,j] = 0;
					}else{
						PlayerPrefs.SetInt(s, -1);
						stars[i,j] = -1;
					}
				}
			}
		}
		return stars;
	}

	public int GetStarcount(int game, int play){
		string s = "play_"+game+"_"+play;
		return PlayerPrefs.GetInt(s);
	}
}
