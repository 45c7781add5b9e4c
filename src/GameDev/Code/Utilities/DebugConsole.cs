/*
 * A text command console shown as a menu view: handlers are registered under lowercase names,
 * SubmitCommand hands the typed line to ProcessCommand, which splits it on spaces, looks up the
 * first word and calls the handler with all words. Output goes through AddMessage into a
 * fixed-size history that is rendered into resultText. Every processed line is also kept in
 * processedCommands, which Update walks with the arrow keys or the PressedUp and PressedDown
 * buttons, while Tab triggers prefix completion. Initialize registers the built-in commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalvaTix;
using TalvaTix.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.Utilities
{
    public class DebugConsole : MenuView
    {
        /// <summary>
        /// Handlers receive the whole space-split input, with the command name itself at index 0.
        /// </summary>
        public delegate void CommandLineCommand(params string[] values);
        /// <summary>
        /// Keyed by lowercase name; AddCommand and ProcessCommand both lowercase, so the first
        /// typed word is matched case-insensitively.
        /// </summary>
        Dictionary<string, CommandLineCommand> Commands = new Dictionary<string, CommandLineCommand>();

        public InputField commandField;
        public Text resultText;

        const int HISTORY_COUNT = 300;
        /// <summary>
        /// Holds at most HISTORY_COUNT lines, newest at index 0, and is allocated on the first
        /// AddMessage.
        /// </summary>
        string[] messages;

        //recent commands
        List<string> processedCommands = new List<string>();
        /// <summary>
        /// Set by on-screen buttons and consumed by the next Update while the console is Visible,
        /// so one button press steps the history once, like an arrow key.
        /// </summary>
        bool upDirty;
        bool downDirty;
        /// <summary>
        /// Position in processedCommands; ProcessCommand sets it one past the last entry so the
        /// first Up shows the newest command.
        /// </summary>
        int commandBrowsingIndex = 0;

        /// <summary>
        /// Help and PrintCommands share one handler. Depth 100 makes this camera render after
        /// cameras with lower depth, so the console draws on top.
        /// </summary>
        public override void Initialize()
        {
            AddCommand("PrintCommands", PrintCommands);
            AddCommand("Help", PrintCommands);

            MendelDebug.AddDebugFuctions();
            Initialized = true;
            GetComponent<Camera>().depth = 100f;
            MendelDebug.TryRegisterForLogCollection();
        }

        /// <summary>
        /// When debugs are disabled, the view is not shown and the field is not selected.
        /// </summary>
        public override void Show()
        {
            if (MendelTools.GlobalGameSettings.disableAllDebugs)
            {
                Debug.LogError(LogText.SystemError("Debugs are disabled in this build"));
                return;
            }

            base.Show();

            commandField.Select();
        }

        public static bool alwaysSetAnimsToReferenceVariants = false;

        /// <summary>
        /// Names that collide after lowercasing keep the first handler and only log an error, e.g.
        /// adding "Help" after "help".
        /// </summary>
        public void AddCommand(String key, CommandLineCommand command)
        {
            key = key.ToLower();
            if (!Commands.ContainsKey(key))
            {
                Commands.Add(key, command);
            }
            else
            {
                Debug.LogError("Key " + key + " already in use by another command");
            }
        }

        /// <summary>
        /// The field is cleared only when text was entered; an empty line is still processed.
        /// </summary>
        public void SubmitCommand()
        {
            string command = commandField.text;
            bool empty = command == string.Empty;

            ProcessCommand(command);

            if (!empty)
            {
                commandField.text = "";
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, this one also schedules refocusing the field through
        /// SelectSoon.
        /// </summary>
        public void SubmitCommand(string command)
        {
            bool empty = command == string.Empty;

            ProcessCommand(command);

            if (!empty)
            {
                commandField.text = "";
            }

            StartCoroutine(SelectSoon());
        }


        /// <summary>
        /// Waits two frames, then waits for a key press before giving focus back to the field; it
        /// gives up on mobile, on a left mouse press, or once the console is deactivated.
        /// </summary>
        IEnumerator SelectSoon()
        {
            yield return null;
            yield return null;

            while (true)
            {
                if (Application.isMobilePlatform)
                {
                    yield break;
                }

                if (Input.GetMouseButton(0))
                {
                    yield break;
                }

                if (Input.anyKeyDown)
                {
                    break;
                }

                if (!gameObject.activeInHierarchy)
                {
                    yield break;
                }

                yield return null;
            }

            commandField.Select();
            commandField.ActivateInputField();

        }


        internal static bool doDebugSaveApplying;

        /// <summary>
        /// Shifts every entry down one slot, dropping the oldest once 300 are stored, then rebuilds
        /// the text oldest first so the newest line is at the bottom, skipping empty slots.
        /// Example: after "a" then "b", messages begins ["b","a",...] and the text is "a\nb".
        /// </summary>
        public void AddMessage(string newMessage)
        {
            print("DebugConsole AddMessage " + newMessage);
                     
            if (messages == null || messages.Length == 0)
            {
                messages = new string[HISTORY_COUNT];

                for (int i = 0; i < messages.Length; i++)
                    messages[i] = string.Empty;
            }

            for (int i = messages.Length - 1; i > 0; i--)
                messages[i] = messages[i - 1];

            messages[0] = newMessage;

            string text = "";

            for (int i = messages.Length - 1; i >= 0; i--)
            {
                if (!string.IsNullOrEmpty(messages[i]))
                {
                    text += messages[i];

                    if (i != 0)
                        text += "\n";
                }
            }

            if (resultText != null)
                resultText.text = text;
        }

        public void PrintCommands(string[] args)
        {
            AddMessage("AVAILABLE CONSOLE COMMANDS: ");

            foreach (KeyValuePair<string, CommandLineCommand> pair in Commands)
            {
                AddMessage(pair.Key);
            }
        }

        //used for recent commands buttons
        public void PressedUp()
        {
            upDirty = true;
        }

        public void PressedDown()
        {
            downDirty = true;
        }

        /// <summary>
        /// Tab completion runs whenever the field is focused, while history browsing only runs
        /// while Visible.
        /// </summary>
        public void Update()
        {
            if (commandField.isFocused && Input.GetKeyDown(KeyCode.Tab))
            {
                TryAutoFill();
            }


            if (Visible)
            {
                bool updateBrowsingCommands = false;

                if (Input.GetKeyDown(KeyCode.UpArrow) || upDirty)
                {
                    commandBrowsingIndex--;
                    updateBrowsingCommands = true;
                }

                if (Input.GetKeyDown(KeyCode.DownArrow) || downDirty)
                {
                    commandBrowsingIndex++;
                    updateBrowsingCommands = true;
                }


                if (updateBrowsingCommands)
                {
                    // With no history the flags are still cleared, so a stale button press does
                    // not apply later.
                    if (processedCommands.Count == 0)
                    {
                        upDirty = false;
                        downDirty = false;
                        return;
                    }

                    // Clamping holds the index on the first or last entry: with 3 commands the
                    // index is 3 after a submit, Up gives 2 (the newest), and Down then gives 3,
                    // clamped back to 2.
                    commandBrowsingIndex = Mathf.Clamp(commandBrowsingIndex, 0, processedCommands.Count - 1);
                    print("commandBrowsingIndex:"+ commandBrowsingIndex);
                    commandField.text = processedCommands[commandBrowsingIndex];
                    upDirty = false;
                    downDirty = false;
                }
            }
        }

        void ProcessCommand(string str)
        {
            print("DebugConsole ProcessCommand " + str);

            char[] whitespaceChars = { ' ' };
            // Only spaces split, so tabs stay inside words and repeated spaces produce empty
            // arguments.
            string[] inputSplit = str.Split(whitespaceChars);

            if (inputSplit.Length > 0)
            {
                // Stored before the lookup, so unknown commands also appear in the browsable
                // history.
                processedCommands.Add(str);
                commandBrowsingIndex = processedCommands.Count;


                inputSplit[0] = inputSplit[0].ToLower();
                if (Commands.ContainsKey(inputSplit[0]))
                {
                    try
                    {
                        AddMessage("->" + inputSplit[0]);
                        // Exceptions thrown by the handler are caught and written to the console
                        // instead of propagating.
                        Commands[inputSplit[0]](inputSplit);
                    }
                    catch (Exception e)
                    {
                        MendelTools.DebugConsole.AddMessage("Hit exception while running command!\n" + e);
                    }
                }
                else
                {
                    AddMessage("No command \"" + str + "\" found.");
                }
            }
        }


        /// <summary>
        /// Compares the field text case-sensitively, as a prefix, against the lowercase keys, and
        /// replaces the text and moves the cursor to its end only when exactly one match is
        /// counted; otherwise the text is left as typed.
        /// </summary>
        public void TryAutoFill()
        {

            string curGoalCommand = commandField.text;

            int foundAmount = 0;

            if (Commands == null || Commands.Count < 1)
            {
                return;
            }

            foreach (var pair in Commands)
            {
                var key = pair.Key;

                if (key.Length < curGoalCommand.Length)
                {
                    continue;
                }

                var sub = key.Substring(0, curGoalCommand.Length);

                if (curGoalCommand == sub)
                {
                    curGoalCommand = key;
                    foundAmount++;
                }
            }

            if (foundAmount == 1)
            {
                commandField.text = curGoalCommand;
                commandField.MoveTextEnd(false);
            }


        }
    }
}
