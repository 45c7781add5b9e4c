/*
 * Keeps one player's saved game states: one per level in LevelStates, plus a separate
 * PreviousSavedState, all backed by JSON text files in a save folder. LoadProgress reads every
 * file there through LoadGameState and sorts each into one of the two slots by file name.
 * SaveGameState serializes a state and writes it, first updating the matching in-memory slot. A
 * debug dSave instead writes a time-stamped file and leaves PreviousSavedState alone. Hardcore
 * play sessions skip saving entirely.
 */
using Newtonsoft.Json;
using static MendelTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalvaTix.Utilities;
using UnityEngine;

namespace TalvaTix.SaveData
{

    public class MendelGameProfile
    {
        private string _saveFolder;
        private MendelGameState _previousSavedState;
        /// <summary>
        /// Keyed by level name, which is also the file name without .txt.
        /// </summary>
        private Dictionary<string, MendelGameState> _levelStates = new Dictionary<string, MendelGameState>();

        public MendelGameProfile(string saveFolderPath)
        {
            _saveFolder = saveFolderPath;
        }

        /// <summary>
        /// With an empty folder, LoadProgress only logs a warning and loads nothing.
        /// </summary>
        public MendelGameProfile()
        {
            _saveFolder = string.Empty;
        }

        public string SaveFolder
        {
            get { return _saveFolder; }
        }

        public Dictionary<string, MendelGameState> LevelStates
        {
            get { return _levelStates; }
            set { _levelStates = value; }
        }

        public MendelGameState PreviousSavedState
        {
            get { return _previousSavedState; }
            set { _previousSavedState = value; }
        }

        public void LoadProgress()
        {
            if (string.IsNullOrEmpty(_saveFolder))
            {
                Debug.LogWarning(LogText.SaveSystem("No save folder specified."));
                return;
            }

            string[] fileNames = SaveUtilities.GetFiles(_saveFolder);
            if (fileNames.Length > 0)
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    MendelGameState levelState = LoadGameState(fileNames[i]);
                    // Replace removes every .txt occurrence, not just a suffix; Lab.txt becomes
                    // key Lab, and Previous.txt fills PreviousSavedState instead.
                    string fileName = fileNames[i].Replace(".txt", string.Empty);
                    // Files that fail to load are skipped here, since LoadGameState has already
                    // logged them.
                    if (levelState != null)
                    {
                        if (fileName == "Previous")
                        {
                            PreviousSavedState = levelState;
                        }
                        else
                        {
                            // A duplicate name keeps the first loaded state and logs an error
                            // instead of letting Dictionary.Add throw.
                            if (!LevelStates.ContainsKey(fileName))
                            {
                                LevelStates.Add(fileName, levelState);
                            }
                            else
                            {
                                Debug.LogError("LevelStates already contain key " + fileName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without fullPath, the name is joined to the save folder with a slash; returns null when
        /// the text can't be loaded.
        /// </summary>
        public MendelGameState LoadGameState(string file, bool fullPath = false)
        {
            string path;
            if (fullPath == true)
            {
                path = file;
            }
            else
            {
                path = _saveFolder + "/" + file;
            }
            MendelGameState state = null;
            string jsonString = string.Empty;
            if (SaveUtilities.LoadJSONString(path, out jsonString))
            {
                state = JsonConvert.DeserializeObject<MendelGameState>(jsonString);
            }
            else
            {
                Debug.LogError(LogText.SaveSystem("failed to load save. path:" + path));
            }
            return state;
        }

        public void SaveGameState(MendelGameState gameState, bool previous = false)
        {
            // Returning here means neither LevelStates nor PreviousSavedState changes in hardcore
            // sessions.
            if(MendelTools.PlaySession.HardcoreMode)
            {
                Debug.Log(LogText.Gameplay("Saves disabled on Hardcore mode"));
                return;
            }

            string savePath = SaveFolder;
            string saveName;

            if (previous)
            {
                // Debug saves leave PreviousSavedState unchanged and only write a file.
                if (!SaveSystem.dSave)
                    PreviousSavedState = gameState;
                var fileName = "Previous";

                if (SaveSystem.dSave)
                {
                    // For level Lab at Time.time 123.6, the name starts dSave_Lab_t124___ and is
                    // followed by day_month_year___hourminute_seconds.
                    fileName = string.Format("dSave_{0}_t{1}___{2}", gameState.LevelName, Mathf.RoundToInt(Time.time), DateTime.Now.ToString("dd_MM_yy___HHmm_ss"));
                    if (SaveSystem.autoDSave)
                    {
                        fileName = "auto_" + fileName;
                        // Auto debug saves go to an autoDSaves subfolder; CreateDirectory does
                        // nothing when it already exists.
                        savePath = string.Format("{0}\\autoDSaves\\", savePath);
                        System.IO.Directory.CreateDirectory(savePath);
                    }
                }

                savePath = savePath + fileName + ".txt";

                // The debug save path is echoed to the debug console and kept in PlayerPrefs under
                // lastdsavepath.
                if (SaveSystem.dSave)
                {
                    MendelTools.DebugConsole.AddMessage("dsave can be found at: " + savePath);
                    PlayerPrefs.SetString("lastdsavepath", savePath);
                }


                saveName = fileName;
            }
            else
            {
                // The indexer adds or replaces, so saving the same level twice overwrites its
                // entry.
                LevelStates[gameState.LevelName] = gameState;
                savePath = savePath + gameState.LevelName + ".txt";
                saveName = gameState.LevelName + "_save";
            }

            var saveData = SaveUtilities.SerializeObjectToJSON(gameState);
            // On mobile, debug saves are also handed with the device name to DebugDataSender
            // before the local write.
            if (SaveSystem.dSave && Application.isMobilePlatform)
            {
                DebugDataSender.SendSendgridEmailWebAPI("dsave from " + SystemInfo.deviceName, saveData);
            }
            SaveUtilities.SaveJSONString(savePath, saveData);
            Debug.Log(LogText.SaveSystem("Saved GameState for " + gameState.LevelName));
        }
    }

}
