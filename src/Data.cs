/*
 * Static wrappers over Unity's PlayerPrefs. Each Save overload writes one int, float or string
 * under a key and flushes to storage at once, and the other methods check or delete keys and keep
 * a high score stored as an int.
 */
using UnityEngine;

public class Data {
	
	// save
	public static void Save(string key, int val){
		PlayerPrefs.SetInt (key, val);                  
		PlayerPrefs.Save ();  
	}     
	public static void Save(string key, float val){
		PlayerPrefs.SetFloat (key, val);
		PlayerPrefs.Save ();  
	}     
	public static void Save(string key, string val){
		PlayerPrefs.SetString (key, val);
		PlayerPrefs.Save ();  
	}     
	
	// exist
	public static bool HasKey(string key){
		return PlayerPrefs.HasKey (key);
	}
	
	// delete
	public static void DeleteAll(){
		PlayerPrefs.DeleteAll ();             
	}     
	public static void Delete(string key){
		PlayerPrefs.DeleteKey (key);
	}
	
	// high score
	public static void SaveHighScore(int score){
		Save ("highscore", score);
	}
	/// <summary>
	/// Returns 0 when no high score has been saved yet.
	/// </summary>
	public static int GetHighScore(){
		return PlayerPrefs.GetInt ("highscore");
	}
}
