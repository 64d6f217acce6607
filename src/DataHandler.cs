/*
 * Static wrapper over PlayerPrefs for menu options, language and per-game scores. The setters
 * write to PlayerPrefs and SaveData forces them to disk. Score keys join a
 * mainController.EnumGameType name with a game enum name, and minScorePack holds the score each
 * classic pack needs to count as beaten.
 */
using UnityEngine;

public static class DataHandler {
    
    public static bool idiomaLoaded = false;
    /// <summary>
    /// Minimum score per classic pack, indexed by the EnumClassicGames value: VolumeI needs 15,
    /// VolumeII needs 25.
    /// </summary>
    private static int[] minScorePack = new int[]{15,25};

    public enum EnumClassicGames{
        VolumeI, VolumeII
    }

    public enum EnumInifiGames{
        AsaDelta
    }

	/**
	 *Salva todas as opções registradas no PlayerPrefs em disco 
	 */ 
	public static void SaveData(){
		PlayerPrefs.Save();
	}
	
	public static void SetInitMenuOpts(MnuInicial.DataMnuInit dados){
		PlayerPrefs.SetInt("MuteSound", (dados.mute ? 1 : 0));
		PlayerPrefs.SetFloat("BGVol", dados.bgVol);
		PlayerPrefs.SetInt("Lang", dados.lang);
		PlayerPrefs.SetInt("JoySize", dados.joySize);

	}
	
	public static MnuInicial.DataMnuInit GetMenuInitOpts(){
		MnuInicial.DataMnuInit result;

		result.bgVol = PlayerPrefs.GetFloat("BGVol",1);
		// Any stored value other than 0 reads as muted.
		result.mute = (PlayerPrefs.GetInt("MuteSound",0) == 0 ? false : true);
		result.lang = PlayerPrefs.GetInt("Lang",0);
		result.joySize = PlayerPrefs.GetInt("JoySize",1);




		return result;
	}

	public static bool IsSameLanguage(int id){
		if(PlayerPrefs.GetInt("Lang",0) == id){
			return true;
		}else{
			return false;
		}
	}
    
    /**
     *Carrega o idioma da mesma forma que ela foi salva nas opções 
     */ 
    public static void LoadLang(){
        // Reads the stored index with no default, so a missing key gives 0, then casts it to
        // XmlMan.Lang.
        XmlMan.LoadLang((XmlMan.Lang)PlayerPrefs.GetInt("Lang"));
    }
    
    public static float GetBGVol(){
        return PlayerPrefs.GetFloat("BGVol",1f);
    }

	public static int GetJoySize(){
		return PlayerPrefs.GetInt("JoySize",1);
	}

    public static int GetHighScore(EnumClassicGames gameId){
        // The key is the game type name followed by the game name, for example "ClassicVolumeI" or
        // "InfinimodeAsaDelta".
        return PlayerPrefs.GetInt(mainController.EnumGameType.Classic.ToString()+gameId.ToString(),0);
    }

    public static int GetHighScore(EnumInifiGames gameId){
        return PlayerPrefs.GetInt(mainController.EnumGameType.Infinimode.ToString()+gameId.ToString(),0);
    }

    public static void SetHighScore(EnumClassicGames gameId, int score){
        int highScore = GetHighScore(gameId);
        // Keeps only the best score: a lower or equal score leaves the key untouched. Nothing
        // reaches disk until SaveData runs.
        if(score>highScore){
            PlayerPrefs.SetInt(mainController.EnumGameType.Classic.ToString()+gameId.ToString(),score);
        }
    }

    public static void SetHighScore(EnumInifiGames gameId, int score){
        int highScore = GetHighScore(gameId);
        if(score>highScore){
            PlayerPrefs.SetInt(mainController.EnumGameType.Infinimode.ToString()+gameId.ToString(),score);
        }
    }

    public static bool GetPerfect(EnumClassicGames gameId){
        // The flag is stored as 0 or 1 under keys such as "ClassicPerfVolumeI" and is only ever
        // set to true here.
        return System.Convert.ToBoolean(PlayerPrefs.GetInt(mainController.EnumGameType.Classic.ToString()+"Perf"+gameId.ToString(),0));
    }

    public static void SetPerfect(EnumClassicGames gameId){
        PlayerPrefs.SetInt(mainController.EnumGameType.Classic.ToString()+"Perf"+gameId.ToString(), System.Convert.ToInt32(true));
    }

    public static bool IsGameBeaten(EnumClassicGames gameId){
        int highScore = GetHighScore(gameId);
        // Example: a VolumeII best of 20 is below 25, so that pack is not beaten; a best of 25 or
        // more is.
        if(highScore >= GetMinScorePack((int)gameId)){
            return true;
        }
        return false;
    }

    public static int GetMinScorePack(int pack){
        // A pack value outside 0..1 throws IndexOutOfRangeException.
        return minScorePack[pack];
    }
	
		
}
