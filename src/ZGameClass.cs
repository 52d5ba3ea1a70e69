/*
 * Keeps player and skateboard flags as one character per index in PlayerPrefs strings, cached in
 * static fields. Getters load the cache on first use, saving a default of '1' followed by zeros if
 * the key is absent. Setters load first, then splice in one character and save.
 */
using UnityEngine;

public class ZGameClass : MonoBehaviour {

	public static string shop_Player=string.Empty;

	public static string shop_Skateboard=string.Empty;


	public static string GetPlayer(int Indext){

		// An empty cache means it is not yet loaded.
		if (shop_Player == string.Empty) {

			shop_Player=GetString("shop_Player","100000000000000000000");

		}

		// An index past the string's end throws.
		return shop_Player.Substring (Indext, 1);

	}

	public static string SetPlayer(int Indext, string Value ){

		// Loading first makes SetString splice into the stored value rather than an empty string.
		GetPlayer (0);

		Debug.LogError ("Player:"+shop_Player);

		shop_Player=SetString("shop_Player", shop_Player, Indext, Value);

		Debug.LogError ("Player:"+shop_Player);

		return shop_Player;

	}



	public static string GetSkateboard(int Indext){
		
		Debug.LogError ("Get:shop_Skateboard:"+shop_Skateboard);

		if (shop_Skateboard == string.Empty) {

			shop_Skateboard =GetString("shop_Skateboard","100000000000000000000" );

		}

		Debug.LogError ("Get:shop_Skateboard:"+shop_Skateboard);

		return shop_Skateboard.Substring (Indext, 1);

	}

	public static string SetSkateboard(int Indext, string Value ){
		

		GetSkateboard (0);

		Debug.LogError ("shop_Skateboard:"+shop_Skateboard);

		shop_Skateboard=SetString("shop_Skateboard", shop_Skateboard, Indext, Value);

		Debug.LogError ("shop_Skateboard:"+shop_Skateboard);

		return shop_Skateboard;

	}

		

	public static string GetString(string Name, string Defaule){
		
		if (PlayerPrefs.HasKey (Name)) {
			
			return PlayerPrefs.GetString (Name);
			
		} else {
			
			PlayerPrefs.SetString (Name, Defaule);
			
			return Defaule;
			
		}
		
	}
	
	public static string SetString(string Name, string Form,int Indext, string Value ){
		
		// For Form "100", Indext 1 and Value "1": text1 "1" + "1" + text2 "0" gives "110", which
		// is saved and returned.
		string text1= Form.Substring(0,Indext);
		
		string text2= Form.Substring (Indext+1,Form.Length-(Indext+1));
		
		string text =text1+ Value+ text2;
		
		PlayerPrefs.SetString (Name, text);
		
		return text;
		
	}



}
