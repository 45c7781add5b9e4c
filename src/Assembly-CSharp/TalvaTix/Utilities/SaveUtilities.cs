using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// This is part of Utilities namespace which seems to fit decently with static funcitons 
/// </summary>
namespace TalvaTix.Utilities {


	/// <summary>
	/// Every path here lies under Application.persistentDataPath/SaveData/. The path getters create
	/// any missing folder on each call, so they always touch the file system.
	/// </summary>
	public static class SaveUtilities {
		/// <summary>
		/// Serialize the specified passed in Object into a JSON string using Newtonsoft's JSON.NET Library.
		/// http://www.newtonsoft.com/json
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="obj">Object.</param>
		public static string SerializeObjectToJSON (object obj)
		{
			// PreserveReferencesHandling.All writes $id and $ref, so an instance reached twice is
			// written once and then referenced. Arrays are then wrapped in an object holding
			// $values. The converters write Unity vectors and quaternions as plain fields.
			var settings = new JsonSerializerSettings {
				Converters = new List<JsonConverter> { new Vector2Converter (), new Vector3Converter (), new QuaternionConverter () },
				PreserveReferencesHandling = PreserveReferencesHandling.All
			};
            
			var js = JsonConvert.SerializeObject (obj, Formatting.Indented, settings);

			return js;
		}

		/// <summary>
		/// Specialized Deserialize function to deserialize a JSON string to the given type T using Newtonsoft's JSON.NET Library.
		/// http://www.newtonsoft.com/json
		/// </summary>
		/// <returns>The deserialize.</returns>
		/// <param name="jsonString">Json string.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T DeserializeObjectToJSON<T> (string jsonString)
		{
			var settings = new JsonSerializerSettings {
				Converters = new List<JsonConverter> { new Vector2Converter (), new Vector3Converter (), new QuaternionConverter () },
			};
            
			var loadedData = JsonConvert.DeserializeObject<T> (jsonString, settings);

			return loadedData;
		}
		/// <summary>
		/// This will return Application.persistentDataPath ending with a '/'
		/// It also concatenates "SaveData/" at the end and creates this
		/// persistent data subdirectory if it does not exist.
		/// </summary>
		/// <returns>The save directory path.</returns>
		public static string GetSaveDirectoryPath ()
		{

			string saveDirectory = "SaveData/";

			// persistentDataPath has no trailing slash, so one is added here. The result always
			// ends in "SaveData/".
			string saveDirectoryFullPath = Application.persistentDataPath + "/" + saveDirectory;

			// if the directory (SaveData) does not exist already, create it.
			if (!Directory.Exists (saveDirectoryFullPath)) {

				Directory.CreateDirectory (saveDirectoryFullPath);

			}

			return saveDirectoryFullPath;
		}
		/// <summary>
		/// This calls GetSaveDirectoryPath () for the starting point of all player saves.
		/// It also creates the PlayerSaves sub-folder if it does not exist already.
		/// </summary>
		/// <returns>The player saves directory path.</returns>
		public static string GetPlayerSavesDirectoryPath ()
		{
			string saveDirectory = GetSaveDirectoryPath ();

			// create sub-directory for save files, if it does not exist already
			string playerSavesDirectory = "PlayerSaves/";

			// target save directory -- based on this local path + the static path this scope if playerSavesDirectory does not exist
			string localSaveDirectoryFullPath = saveDirectory + playerSavesDirectory;

			// ensure save directory exists - create it if not
			if (!Directory.Exists (localSaveDirectoryFullPath)) {

				Directory.CreateDirectory (localSaveDirectoryFullPath);
			}

			return localSaveDirectoryFullPath;
		}
		/// <summary>
		/// MAKE SURE TO USE GetPlayerSavesDirectoryPath result with this method if requiring player specific folder inspection
		/// </summary>
		/// <returns>The folders.</returns>
		/// <param name="path">Path.</param>
		public static string[] GetFolders (string path)
		{
			if (!Directory.Exists (path)) {

				UnityEngine.Debug.LogError ("No such folder " + path);
				// A missing folder is logged and gives an empty array rather than an exception.
				return new string[0];
			}

			DirectoryInfo info = new DirectoryInfo (path);
			// Only direct subfolders are returned, as bare names rather than full paths.
			DirectoryInfo[] folders = info.GetDirectories ();
			List<string> result = new List<string> ();

			for (int i = 0; i < folders.Length; i++) {

				// get the folder name, afterwards ("PlayerSaves/XXYYY")
				result.Add (folders [i].Name);
			}

			return result.ToArray ();
		}

		public static string[] GetFiles (string path) {
      if (!Directory.Exists (path))
      {
        UnityEngine.Debug.LogError("No such folder " + path);
        return new string[0];
      }

      DirectoryInfo info = new DirectoryInfo (path);
			// Only .txt files are found, searching all subfolders. They come back as bare names,
			// so same-named files in different subfolders give equal entries.
			FileInfo[] files = info.GetFiles("*.txt", SearchOption.AllDirectories);
			List<string> result = new List<string>();

			for (int i=0; i<files.Length;i++) {
				result.Add (files[i].Name);
			}

			return result.ToArray();
		}

		/// <summary>
		/// This will call GetPlayerSavesDirectoryPath and create the profile directory based on the given INT value
		/// E.G. profileIndex value of 1 will create the "Profile1" profile
		/// </summary>
		/// <returns>The profile path.</returns>
		/// <param name="profileIndex">Profile index.</param>
		public static string GetProfilePath (int profileIndex)
		{
			// The index is not range-checked: 0 gives "Profile0" and -1 gives "Profile-1", each
			// created on demand.
			string generatedName = "Profile" + profileIndex;
			string localSaveDirectoryFullPath = GetPlayerSavesDirectoryPath () + "/" + generatedName + "/";

			// ensure save directory exists - create it if not
			if (!Directory.Exists (localSaveDirectoryFullPath)) {

				Directory.CreateDirectory (localSaveDirectoryFullPath);
			}

			return localSaveDirectoryFullPath;
		}

		/// <summary>
		/// Returns true if successful, false if not.
		/// </summary>
		/// <returns><c>true</c>, if folder was deleted, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public static bool DeleteFolder (string path)
		{
			// Deletes recursively. False only means the path was missing; I/O errors from
			// Directory.Delete propagate.
			if (Directory.Exists (path)) {
				// folder does exist at path - delete it
				Directory.Delete (path, true);

				UnityEngine.Debug.Log (LogText.System ("Folder deleted " + path));

				return true;
			} else {
        UnityEngine.Debug.Log(LogText.System("No such folder " + path));
        return false;
			}
		}

		/// <summary>
		/// shortcut to getting the first profile. Creates if it does not exist
		/// </summary>
		/// <returns>The first profile path.</returns>
		public static string GetFirstProfilePath ()
		{
			string saveDirectoryFullPath = GetPlayerSavesDirectoryPath ();

			string generatedName = saveDirectoryFullPath + "Profile1/";

			// ensure save directory exists - create it if not
			if (!Directory.Exists (generatedName)) {
				Directory.CreateDirectory (generatedName);
			}

			return generatedName;

		}



		/// <summary>
		/// Gets PlayerSaves folder size, which consequentially, is the size of all PlayerProfile## folder count
		/// 
		/// </summary>
		/// <returns>The save slot count.</returns>
		public static int GetSaveSlotCount ()
		{
			var slots = GetPlayerSavesDirectoryPath();

			string[] directories = GetFolders (slots);

			// Counts every subfolder of PlayerSaves, whatever its name, not only the ProfileN
			// folders.
			return directories.Length;
		}

		/// <summary>
		/// This function is the primary static-method to allow classes to save down their information to
		/// a serialized JSON file
		/// http://www.newtonsoft.com/json
		/// This will create the given file if it does not exist at the given path, also.
		/// </summary>
		/// <param name="data">Data.</param>
		public static bool SaveJSONString (string filePath, string data)
		{
			try {

				if (!File.Exists (filePath)) {

					UnityEngine.Debug.Log (LogText.System ("File not found on " + filePath));
					// File.Create returns an open stream, which is closed here so the StreamWriter
					// below can open the file.
					File.Create (filePath).Close ();

				}

				// StreamWriter(path) overwrites any existing content and writes UTF-8 without a
				// byte order mark.
				using (StreamWriter outputFile = new StreamWriter (filePath)) {
					outputFile.Write (data);
					outputFile.Close ();
				}

				return true;
			} catch (System.Exception exp) {
				UnityEngine.Debug.LogError (exp);
				return false;
			}
		}
		/// <summary>
		/// Load a string contained at the given file path.
		/// </summary>
		/// <returns><c>true</c>, if JSON string was loaded, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		/// <param name="text">Text.</param>
		public static bool LoadJSONString (string filePath, out string text)
		{
			// text is empty on every false return.
			text = string.Empty;
			try {
				// A missing file returns false without a log, unlike a read error.
				if (!File.Exists (filePath)) {
					return false;
				}

				string loadedText = string.Empty;

				using (StreamReader inputFile = new StreamReader (filePath)) {

					loadedText = inputFile.ReadToEnd ();
				}

				text = loadedText;

				return true;
			} catch (System.Exception exp) {
				UnityEngine.Debug.LogError (exp);
				return false;
			}
		}

	}
} /*end namespace TalvaTix.Utilities*/
