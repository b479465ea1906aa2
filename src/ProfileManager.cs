/*
 * Keeps up to eight player profiles in a Unicode file with one field per line, under
 * Application.persistentDataPath, and stores string arrays for individual objects, one file per
 * component ID, inside the active profile's folder. Every change to the list (add, remove,
 * activate, scene or volume change) is written back at once through SaveProfilesList.
 * ActiveProfile loads the file on demand and falls back to a single default profile when the list
 * is empty or the saved index is out of range. Rebuilding that default also deletes the whole
 * persistent data folder, so every profile's object data is lost with it.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Collections.Generic;


public class ProfileManager : MonoSingleton<ProfileManager> {
	/// <summary>
	/// Constants
	/// </summary>
    public const int MaxNameSize = 10;
	/// <summary>
	/// AddNewPlayerProfile refuses a new profile once the list already holds this many entries.
	/// </summary>
	public const int MaxNumberOfProfiles = 8;
	/// <summary>
	/// Names may use only these characters, checked one at a time by IsValidCharacter. A space is
	/// allowed inside a name; spaces at the ends are trimmed before the check.
	/// </summary>
	public const string AvailableCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ abcdefghijklmnopqrstuvwxyz0123456789";

	/// <summary>
	/// Only the member names matter here: UserIDPrefix writes the name of _publishedBy into the
	/// prefix.
	/// </summary>
	enum Publishers {
		Unknown,		
		LordaTia,
		DalriVel,
		PellaNo,
		Dalvetra
	}
	
	/// <summary>
	/// Variables to be set by the programmer and the designer
	/// </summary>
	
	private readonly string CompanyFolderName = "LordaTia";
	private readonly string ProductFolderName = "Mysteries of the Past SoD CE";
	/// <summary>
	/// Name of the profile list file, placed directly in the persistent data folder rather than in
	/// a profile folder.
	/// </summary>
	private readonly string ProfilesListFileName = "plist";
	private readonly GameEditionEnum _gameEdition = GameEditionEnum.CollectorsEdition; /// The designer must know we have Collector/Digitan edition
	private readonly Publishers _publishedBy = Publishers.LordaTia;              /// The designer must know we have BBG/Big/Dalvetra edition
	
	/// <summary>
	/// Private variables initialized when the game is loaded
	/// </summary>
	private int _activeProfileIndex = 0;
	/// <summary>
	/// Counter handed to each new profile as a string; written and read back as the first line of
	/// the list file.
	/// </summary>
	private int _nextUniqueNumber = 0;
	private List<ProfileData> _profilesList = new List<ProfileData>();
	
	
	/// <summary>
	/// Public functions
	/// </summary>
	public string UserIDPrefix() {
		// Built as edition tag, platform name, publisher name and a trailing space. An edition
		// other than the two handled adds no tag, so the prefix then starts with the platform
		// name. For example, the collector's edition on a Windows player gives "CE_WindowsPlayer_"
		// followed by the publisher name and a space.
		string userIDPrefix = string.Empty;
		switch (_gameEdition) {
		case GameEditionEnum.StandartEdition:
			userIDPrefix += "SE_";
			break;
		case GameEditionEnum.CollectorsEdition:
			userIDPrefix += "CE_";
			break;
		}
		userIDPrefix += Application.platform.ToString() + "_";
		userIDPrefix += _publishedBy.ToString() + " ";
		
		return userIDPrefix;
	}
	
	/// <summary>
	/// Private Functions
	/// </summary>
	
	///<summary>
	///Gets the next unique number and iterates the list.
	///</summary>
	///<value>
	///The next unique number.
	///</value>
	private int NextUniqueNumber {
		// Post-increment, so every read hands out the current value and advances the field: after
		// a reset to 1, reads return 1, then 2.
		get { return (_nextUniqueNumber++); }
		set { _nextUniqueNumber = value; }
	}
	
	///<summary>
	///Gets the game edition. This is set from the editor.
	///</summary>
	///<value>
	///The game edition.
	///</value>
	public GameEditionEnum GameEdition {
		get { return _gameEdition; }
	}
	
	/// <summary>
	/// Return the active profile
	/// </summary>
	public ProfileData ActiveProfile {
		get {
			// An index outside the list falls back to FindNewActiveProfileIndex, which may load
			// the file or rebuild the defaults. An empty list always takes this path because Count
			// is 0.
			if ((ActiveProfileIndex < 0) || (ActiveProfileIndex >= ProfilesList.Count)) {
				return FindNewActiveProfileIndex();
			} else if (ProfilesList[_activeProfileIndex] == null) {
				return FindNewActiveProfileIndex();
			} else {
				return ProfilesList[_activeProfileIndex];
			}
		}
	}
	public List<ProfileData> ProfilesList {
		get {
			// Recreated on demand so callers of this property never receive a null list.
			if(_profilesList == null) {
				_profilesList = new List<ProfileData>();
			} 
			return _profilesList;
		}
		private set {
			_profilesList = value;
		}
	}
	
	///<summary>
	///Gets or sets the index of the active profile.
	///</summary>
	///<value>
	///The index of the active profile.
	///</value>
	public int ActiveProfileIndex {
		get { return _activeProfileIndex; }
		private set { _activeProfileIndex = value;}
	}
	
	/// <summary> 
	/// Returns false if not found
	/// </summary>
	/// <param name="playerName">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	private bool ContainPlayerName(string playerName) {
		// Names are compared exactly and case-sensitively, so "Ann" and "ann" count as different
		// profiles. Null entries in the list are skipped.
		if(playerName == null) {
			return false;
		}
		foreach(ProfileData data in ProfilesList) {
			if(data == null) { continue; }
			if(data.PlayerName.Equals(playerName)) {
				return true;
			}
		}
		return false;
	}
	
	///<summary>
	///Creates a new profile data and saves the list
	///</summary>
	private void CreateNewDeafultProfilesListAndSave() {
		// The list and counter are reset before DeleteAllProfileDataFromDisk wipes the persistent
		// data folder. SaveProfilesList then recreates the folder and writes the one-entry list.
		// The default profile gets "0" and the counter restarts at 1, so the next added profile
		// gets "1".
		ProfilesList.Clear();
		ProfilesList.Add(new ProfileData(ProfileData.DefaultPlayerName, "0", ProfileData.DefaultUnityScene));
		ActiveProfileIndex = 0;
		NextUniqueNumber = 1;
		DeleteAllProfileDataFromDisk();
		SaveProfilesList();
	}

	///<return>
	/// Retrun the Active Profile
	///</return>
	private ProfileData FindNewActiveProfileIndex() {
		// An empty list is filled from disk first; LoadProfilesList itself rebuilds the defaults
		// when the file is missing or cannot be parsed.
		if(ProfilesList.Count <= 0) {
			LoadProfilesList();
		}
		
		
		if(ProfilesList.Count <= 0) {
			CreateNewDeafultProfilesListAndSave();
			return ProfilesList[0];
		} else if((ActiveProfileIndex < 0) || (ActiveProfileIndex >= ProfilesList.Count)) {
			CreateNewDeafultProfilesListAndSave();
			return ProfilesList[0];
		} else {
			return ProfilesList[ActiveProfileIndex];
		}
	}
	
	public string GetProfileNameAtIndex(int index) {
        // Any index without a profile yields an empty string, so callers can ask for every slot up
        // to MaxNumberOfProfiles without checking Count.
        if (index < 0) {
            return string.Empty;
        } else if (index >= ProfilesList.Count) {
			return string.Empty;
		} else if (ProfilesList[index] == null) {
			return string.Empty;
		} else {
			return ProfilesList[index].PlayerName;
		}
	}
	
	/// <summary>
	/// This function makes sure that we only allow characters which
	/// are shown in the game. All characters which are not shown in 
	/// game will be incorrectly shown and might crash the game.
	/// </summary>
	/// <param name="input">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="alphabet">
	/// A <see cref="System.String"/>
	/// </param>
	private bool IsValidCharacter(string input, string alphabet) {
		// Only a one-character string can match; each alphabet character is compared as a
		// one-character substring.
		if(string.IsNullOrEmpty(input) || (input.Length != 1)) {
			return false;
		}
		for(int i = 0; i < alphabet.Length; i++) {
			if(input.Equals(alphabet.Substring(i, 1))) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Public functions
	/// </summary>

	/// <summary>
	/// Adds a new player profile to the current list.
	/// </summary>
	/// <param name="playerName">
	/// A <see cref="System.String"/>
	/// </param>
	public AddProfileResultEnum AddNewPlayerProfile(string playerName) {
		// The checks run in a fixed order, and the first failure decides the result: count limit,
		// empty name, characters, length, duplicate. The name is trimmed after the first empty
		// test, so "  Bob " is stored as "Bob" and a name made only of spaces returns EmptyName.
		if(ProfilesList.Count >= MaxNumberOfProfiles) {
			return AddProfileResultEnum.TooManyProfiles;
		}
		if(string.IsNullOrEmpty(playerName)) {
			return AddProfileResultEnum.EmptyName;
		} 
		string input = playerName.Trim();
		
		if(string.IsNullOrEmpty(input)) {
			return AddProfileResultEnum.EmptyName;
		}
		
		bool validName = true;
		for(int i = 0; i < input.Length; i++) {
			if(!IsValidCharacter(input.Substring(i,1), AvailableCharacters)) {
				validName = false;
				break;
			}
		}
		if(!validName) {
			return AddProfileResultEnum.WrongCharacters;
		}
		
		// Length is measured after trimming, so surrounding spaces do not count toward
		// MaxNameSize; ten letters with spaces around them still pass.
		if(input.Length > MaxNameSize) {
			return AddProfileResultEnum.NameTooLong;
		}
		if(ContainPlayerName(input)) {
			return AddProfileResultEnum.DuplicitName;
		} 
		
		// Reading NextUniqueNumber advances the counter, and the save that follows writes the new
		// counter value to disk.
		ProfilesList.Add(new ProfileData(input, NextUniqueNumber.ToString(), ProfileData.DefaultUnityScene));

		SaveProfilesList();
		return AddProfileResultEnum.Succefull;
	}
	
	/// <summary>
	/// Removes the player profile from the list, if possible.
	/// </summary>
	/// <param name="playerName">
	/// A <see cref="System.String"/>
	/// </param>
	public RemoveProfileResultEnum RemovePlayerProfile(string playerName) {
		// The active profile can never be removed. Reading ActiveProfile here may itself load or
		// rebuild the list.
		if(string.IsNullOrEmpty(playerName)) {
			return RemoveProfileResultEnum.EmptyName;
		} else if(ActiveProfile.PlayerName.Equals(playerName)) {
			return RemoveProfileResultEnum.CurrentlyActive;
		} else {
			bool success = false;
			for(int i = 0; i < ProfilesList.Count; i++) {
				if(ProfilesList[i] == null) { continue; }
				if(ProfilesList[i].PlayerName.Equals(playerName)) {
					success = true;
					// Removing an entry before the active one shifts every later entry down by
					// one, so the index is decremented to keep pointing at the same profile. For
					// example, active index 3 with entry 1 removed becomes 2.
					if(i < ActiveProfileIndex) {
						ActiveProfileIndex--;
					}
					// Only the list entry is removed; nothing here deletes the profile's object
					// data on disk.
					ProfilesList.RemoveAt(i);
					break;
				}
			}
			if(success) {
				SaveProfilesList();
				return RemoveProfileResultEnum.Succefull;
			} else {
				return RemoveProfileResultEnum.NotFound;
			}
		}	
	}
	
	/// <summary>
	/// Loads the profile by Player Profile name, if found.
	/// </summary>
	/// <param name="playerName">
	/// A <see cref="System.String"/>
	/// </param>
	public ActivateProfileResultEnum ActivateAnotherProfile(string playerName) {
		if(string.IsNullOrEmpty(playerName)) {
			return ActivateProfileResultEnum.EmptyName;
		}
		
		// Uses the same load-or-rebuild fallback as FindNewActiveProfileIndex, so after a rebuild
		// only the default name can be found.
		if(ProfilesList.Count <= 0) {
			LoadProfilesList();
		}
		
		
		if(ProfilesList.Count <= 0) {
			CreateNewDeafultProfilesListAndSave();
		} 
		
		for(int i = 0; i < ProfilesList.Count; i++) {
			if(ProfilesList[i] == null) { continue; }
			if(ProfilesList[i].PlayerName.Equals(playerName)) {
				// The new index is saved at once, so the next load of the list file selects this
				// profile.
				ActiveProfileIndex = i;
				SaveProfilesList();
				return ActivateProfileResultEnum.Succefull;
			}
		}
		return ActivateProfileResultEnum.NameNotFound;
	}
	
	///<summary>
	///Deletes all profile data from disk.
	///</summary>
	private void DeleteAllProfileDataFromDisk() {
		string pathToProfileData = ProfileDataPathPlatformDependant();
		// Recursively deletes the whole persistent data folder, including the list file and every
		// profile's object files. Any failure is silently ignored.
		try {
			if (Directory.Exists(pathToProfileData)) {
				Directory.Delete(pathToProfileData, true);
			}
		} catch {
		}
	}
	
	///<summary>
	///Gets the profile data path platform dependant.
	///</summary>
	///<returns>
	///The profile data path platform dependant.
	///</returns>
	private string ProfileDataPathPlatformDependant() {
		string pathToReturn;
	
		// All data lives directly in Unity's per-user persistent data folder on every platform.
		pathToReturn = Application.persistentDataPath;
		
		return pathToReturn;
	}
	
	///<summary>
	///Combines the path platform dependant.
	///</summary>
	///<returns>
	///The path platform dependant.
	///</returns>
	///<param name='path'>
	///Path.
	///</param>
	///<param name='whatToAdd'>
	///What to add.
	///</param>
	private string CombinePathPlatformDependant(string path, string whatToAdd) {
		return Path.Combine(path, whatToAdd);
	}
	
	///<summary>
	///Creates the profile data folder if doest exist.
	///</summary>
	///<returns>
	///The profile data folder if doest exist.
	///</returns>
	private string CreateProfileDataFolderIfDoestExist() {
		string pathToReturn = ProfileDataPathPlatformDependant();
		
	    if (!Directory.Exists (pathToReturn)) {
	        Directory.CreateDirectory(pathToReturn);
		}
		return pathToReturn;
	}
	
	///<summary>
	///Creates the player profile folder if doesnt exist.
	///</summary>
	///<returns>
	///The player profile folder if doesnt exist.
	///</returns>
	///<param name='playerProfileFolder'>
	///Folder name only, not whole path
	///</param>
	private string CreatePlayerProfileFolderIfDoesntExist(string playerProfileFolder) {
		if(string.IsNullOrEmpty(playerProfileFolder)) { 
			return null;
		}
		// Returns null for an empty folder name. SaveObjectData and LoadObjectData then fail
		// inside their try blocks when the null path is combined.
		string pathToReturn = CombinePathPlatformDependant(ProfileDataPathPlatformDependant(), playerProfileFolder);
	    if (!Directory.Exists (pathToReturn)) {
	        Directory.CreateDirectory(pathToReturn);
		}		
		return pathToReturn;
	}
	
	///<summary>
	///Sets the unity scene to activ profile.
	///</summary>
	///<param name='unityScene'>
	///Unity scene.
	///</param>
	public void SetUnitySceneToActivepRofile(string unityScene) {
		// An empty scene name is ignored, so the stored scene is never blanked.
		if(string.IsNullOrEmpty(unityScene)) {
			return;
		}
		ActiveProfile.UnityScene = unityScene;
		SaveProfilesList();
	}
	
	///<summary>
	///Loads the profiles list.
	///</summary>
	public void LoadProfilesList() {
		// Reads the layout SaveProfilesList writes: counter, active index and profile count, then
		// 24 lines per profile in a fixed field order. The two methods must always be changed
		// together.
		StreamReader reader = null;
		try {
			string profileDataPath = CreateProfileDataFolderIfDoestExist();
			reader = new StreamReader(CombinePathPlatformDependant(profileDataPath, ProfilesListFileName), Encoding.Unicode);
			// A missing file makes the StreamReader throw, and a missing or unparseable line makes
			// a Parse call throw. Both end in the catch below, which resets everything to a single
			// default profile.
			_nextUniqueNumber = int.Parse(reader.ReadLine());
			_activeProfileIndex = int.Parse(reader.ReadLine());
			int totalCount = int.Parse(reader.ReadLine());
			
			// Entries are appended to whatever the list already holds; the callers in this class
			// load only when Count is 0.
			for(int i = 0; i < totalCount; i++) {
				ProfileData pdToAdd = new ProfileData();
				pdToAdd.PlayerName = reader.ReadLine();
				pdToAdd.FolderName = reader.ReadLine();
				pdToAdd.MusicVolume = float.Parse(reader.ReadLine());
				pdToAdd.SoundVolume = float.Parse(reader.ReadLine());
				pdToAdd.UnityScene = reader.ReadLine();
				// Difficulty is stored by enum member name and parsed back by that name.
				pdToAdd.PlayerDifficulty = ((ProfileDifficultyEnum)System.Enum.Parse(typeof(ProfileDifficultyEnum), reader.ReadLine()));
				pdToAdd.DifficultySetFlag = bool.Parse(reader.ReadLine());
				pdToAdd.MainStoryCompleted = bool.Parse(reader.ReadLine());
				pdToAdd.BonusStoryCompleted = bool.Parse(reader.ReadLine());
				pdToAdd.BonusStoryStarted = bool.Parse(reader.ReadLine());
				pdToAdd.SoftCursorActvated = bool.Parse(reader.ReadLine());
				pdToAdd.InventoryLocked = bool.Parse(reader.ReadLine());
				pdToAdd._ADD_BOOL1 = bool.Parse(reader.ReadLine());
				pdToAdd._ADD_BOOL2 = bool.Parse(reader.ReadLine());
				pdToAdd._ADD_BOOL3 = bool.Parse(reader.ReadLine());						
				pdToAdd._ADD_INT1 = int.Parse(reader.ReadLine());
				pdToAdd._ADD_INT2 = int.Parse(reader.ReadLine());
				pdToAdd._ADD_INT3 = int.Parse(reader.ReadLine());						
				pdToAdd._ADD_STR1 = reader.ReadLine();
				pdToAdd._ADD_STR2 = reader.ReadLine();
				pdToAdd._ADD_STR3 = reader.ReadLine();						
				pdToAdd._ADD_FLOAT1 = float.Parse(reader.ReadLine());
				pdToAdd._ADD_FLOAT2 = float.Parse(reader.ReadLine());
				pdToAdd._ADD_FLOAT3 = float.Parse(reader.ReadLine());						
				ProfilesList.Add(pdToAdd);
			}
		} catch {
			if(reader != null) {
				reader.Close();
				reader = null;
			}
			//Creates one because the end of file exceptions or file doesn't exist
			CreateNewDeafultProfilesListAndSave();
		} finally {
			if(reader != null) {
				reader.Close();
			}
		}
	}
	
	///<summary>
	///Saves the list of player profiles.
	///</summary>
	///<returns>
	///Returns true if saved successfuly.
	///</returns>
	public bool SaveProfilesList() {
		// An empty list is first replaced by the default profile. That call deletes all saved data
		// and re-enters this method, which then finds one entry and writes it.
		if(ProfilesList.Count <= 0) {
			CreateNewDeafultProfilesListAndSave();
		}
	
		StreamWriter writer = null;
		bool returnVal = false;

		try {			
			string profileDataPath = CreateProfileDataFolderIfDoestExist();
			// The second argument, false, means overwrite: the whole file is rewritten on every
			// save.
			writer = new StreamWriter(CombinePathPlatformDependant(profileDataPath, ProfilesListFileName), false, Encoding.Unicode);
			writer.WriteLine(_nextUniqueNumber);
			writer.WriteLine(_activeProfileIndex);
			writer.WriteLine(ProfilesList.Count);
			
			foreach(ProfileData data in ProfilesList) {
				writer.WriteLine(data.PlayerName);
				writer.WriteLine(data.FolderName);
				writer.WriteLine(data.MusicVolume);
				writer.WriteLine(data.SoundVolume);
				writer.WriteLine(data.UnityScene);
				writer.WriteLine(data.PlayerDifficulty);
				writer.WriteLine(data.DifficultySetFlag);
				writer.WriteLine(data.MainStoryCompleted);
				writer.WriteLine(data.BonusStoryCompleted);
				writer.WriteLine(data.BonusStoryStarted);
				writer.WriteLine(data.SoftCursorActvated);
				writer.WriteLine(data.InventoryLocked);
				writer.WriteLine(data._ADD_BOOL1);
				writer.WriteLine(data._ADD_BOOL2);
				writer.WriteLine(data._ADD_BOOL3);					
				writer.WriteLine(data._ADD_INT1);
				writer.WriteLine(data._ADD_INT2);
				writer.WriteLine(data._ADD_INT3);					
				writer.WriteLine(data._ADD_STR1);
				writer.WriteLine(data._ADD_STR2);
				writer.WriteLine(data._ADD_STR3);					
				writer.WriteLine(data._ADD_FLOAT1);
				writer.WriteLine(data._ADD_FLOAT2);
				writer.WriteLine(data._ADD_FLOAT3);					
			}
			
			// True is returned only when every line was written without an exception; failures are
			// logged, not thrown.
			returnVal = true;
		} catch(System.Exception e) {
			Debug.LogError("SaveProfilesList Exception! " + e.Message + " StackTrace:" + e.StackTrace);
		} finally {
			if(writer != null) {
				writer.Close();
			}
		}
		
		return returnVal;
	}
	
	///<summary>
	///Counts all lines in string.
	///</summary>
	///<returns>
	///The number of lines in string.
	///</returns>
	///<param name='f'>
	///Variable containing data.
	///</param>
	private long CountLinesInString(string f) {
		// Counts lines as StringReader splits them: "a\nb" gives 2, a trailing line break adds
		// nothing, and an empty string gives 0.
		long lineCount = 0;
		using(StringReader fileReader = new StringReader(f)){
   			while(fileReader.ReadLine() != null ){
      			lineCount++;
   			}
		}
		return lineCount;
	}

	///<summary>
	///Counts the number of valid data in array - not null
	///.</summary>
	///<returns>
	///The number of valid data.
	///</returns>
	///<param name='dataArray'>
	///Data array.
	///</param>
	private long CountValidData(string[] dataArray) {
		// A null array counts as 0. Null entries are skipped but empty strings count, so {"a",
		// null, ""} gives 2.
		if(dataArray == null) {
			return 0;
		}
		
		long count = 0;
		foreach(string s in dataArray) {
			if(s != null) {
				count++;
			}
		}
		return count;
	}
		
	/// <summary>
	/// Not static beause the profile can be busy
	/// we will not show the system that the profile is busy for this version of the lib
	/// </summary>
	/// <param name='componentID'>
	/// Component I.
	/// </param>
	/// <param name='dataArray'>
	/// Data array.
	/// </param>
	public void SaveObjectData(string componentID, string[] dataArray) {
		if(string.IsNullOrEmpty(componentID)) {
			return;
		}
		
		long countOfData = CountValidData(dataArray);
		// When there is no non-null entry nothing is written, so an existing file for this ID
		// keeps its old contents.
		if(countOfData <= 0) {
			return;
		}

		// The file starts with the number of non-null entries. Each entry follows as a line with
		// its character length, then the text itself. The length lets LoadObjectData read entries
		// that contain line breaks. For {"ab", null} the file holds the lines "1", "2" and "ab".
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(countOfData.ToString());
		foreach(string s in dataArray) {
			if(s == null) { continue; }
			sb.AppendLine(s.Length.ToString());
			sb.AppendLine(s);
		}
		
		StreamWriter writer = null;
		try {
			// Each component's data goes into a file named by its ID inside the active profile's
			// folder, which is created first if needed.
			string writeFolderPath = CreatePlayerProfileFolderIfDoesntExist(ActiveProfile.FolderName);
			string wholeWriteFilePath = CombinePathPlatformDependant(writeFolderPath, componentID);
			writer = new StreamWriter(wholeWriteFilePath, false, Encoding.Unicode);
			writer.Write(sb.ToString());
		} catch (System.Exception e) {
			Debug.LogError("SaveObjectData on component with ID:" + componentID + " Exception! " + e.Message + " StackTrace:" + e.StackTrace);
		} finally {
			if(writer != null) {
				writer.Close();
			}
		}
		return;
	}
	
	/// <summary>
	/// Returns null for an empty ID, a missing file or any parse failure; callers cannot tell these
	/// cases apart.
	/// </summary>
	public string[] LoadObjectData(string componentID) {
		if(string.IsNullOrEmpty(componentID)) {
			return null;
		}
		StreamReader reader = null;
		StringReader stringReader = null;
		string[] returnArray = null;
		try {
			string readFolderPath = CreatePlayerProfileFolderIfDoesntExist(ActiveProfile.FolderName);
			string wholeReadFilePath = CombinePathPlatformDependant(readFolderPath, componentID);
			reader = new StreamReader(wholeReadFilePath, Encoding.Unicode);
			stringReader = new StringReader(reader.ReadToEnd());//big performance has lost
			
			// Reads the length-prefixed layout written by SaveObjectData. For each entry it reads
			// the length line, then exactly that many characters, then the rest of the line to
			// skip the break added by AppendLine.
			long dataCount = long.Parse(stringReader.ReadLine());
			// Null entries were dropped on save, so this array can be shorter than the one that
			// was saved.
			returnArray = new string[dataCount];
			for(int i = 0; i < dataCount; i++) {
				int lengthOfStringData = int.Parse(stringReader.ReadLine());
				char[] stringChars = new char[lengthOfStringData];
				stringReader.Read(stringChars, 0, lengthOfStringData);
				stringReader.ReadLine();//lame read to end of line, go to beginning of next line
				returnArray[i] = new string(stringChars, 0, lengthOfStringData);
			}
		} catch {
			return null;
		} finally {
			if(reader != null) {
				reader.Close();
			}
			if(stringReader != null) {
				stringReader.Close();
			}
		}
		
		return returnArray;
	}
	
	public override void Init() {
		base.Init();
	}
}
