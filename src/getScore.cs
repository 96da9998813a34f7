/*
 * Talks to an online ranking over HTTP GET. When isGettingScore is set, Start downloads the JSON
 * player list and sorts it by score, highest first. When isUpdatingScore is also set, it fills the
 * scoreSetter rows and marks the row whose nick matches the saved PlayerName. IsNameFree treats
 * every name as free until that download has finished. SetScore uploads a score with an MD5 of the
 * score plus salt attached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Security.Cryptography;
using System.Text;
using System;

public class getScore : MonoBehaviour {

	public scoreSetter SS;
	public bool isGettingScore;
	public bool isUpdatingScore;
	private playersData data;
    private string salt = "YOUR_SALT_HERE";
    public string url = "http://ranking.example/ranking_hash.php";

    [System.Serializable]
	public struct playerObject
	{
		public string nick;
		public int wynik;
	}
	
	[Serializable]
	public class playersData{
		public List<playerObject> players;
	}
	
	// Use this for initialization

	void Start () {
		if(isGettingScore)
			StartCoroutine(GetPlayers());
	}

	public void SetScore(string name, int score)
    {
        StartCoroutine(SetPlayer(name, score));
    }

    public bool IsNameFree(string name)
    {
        if (data == null) return true;
        foreach (playerObject p in data.players)
        {
            if (p.nick == name) {
                return false;
            }
        }
        return true;
    }
	
	IEnumerator GetPlayers () {
		UnityWebRequest www = UnityWebRequest.Get(url + "?state=download");
		yield return www.Send();
		
		if(www.isNetworkError) {
			Debug.Log(www.error);
		}
		else {
			// The JSON must be an object with a players array whose entries carry nick and wynik,
			// matching playersData.
			data =  JsonUtility.FromJson<playersData>(www.downloadHandler.text);
			data.players.Sort(SortByScore);
			if(isUpdatingScore){
				for(int i = 0; i<data.players.Count;i++){
					SS.UpdateScore(i,data.players[i].nick, data.players[i].wynik);
					if (data.players[i].nick == PlayerPrefs.GetString("PlayerName")){
						SS.FoundMe(i, data.players[i].wynik);
					}
				}
			}
		}
	}

    IEnumerator SetPlayer(string nick, int wynik)
    {
        string hash = Md5Sum(wynik.ToString()+salt);
        // The nick is URL-escaped, and a null nick is sent empty.
        string link = url + "?state=upload&wynik="+ wynik.ToString() + "&nick="+(nick == null ? "" : Uri.EscapeDataString(nick))+"&hash="+hash;
        UnityWebRequest www = UnityWebRequest.Get(link);
        yield return www.Send();
    }

	private static int SortByScore(playerObject p1, playerObject p2)
    {
         // Comparing p2 to p1 reverses the order, putting the highest wynik first.
         return p2.wynik.CompareTo(p1.wynik);
    }

    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, so 16 bytes give 32 characters; for
            // example, 0x0a becomes 0a.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
