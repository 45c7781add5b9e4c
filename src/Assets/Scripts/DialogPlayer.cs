/*
 * Plays branching dialogue authored as flow objects. Requests from PlayDialog land either in a
 * queue or straight in CurrentPlayData, and Update walks the active dialogue once per frame. The
 * flow player reports each stop through OnFlowPlayerPaused, which reacts to marker fragments such
 * as [END], [WAIT] or [BRANCH], or shows a line as subtitles and optional voice-over. A text
 * timer, a delay timer, the WasPlaying flag and WAIT_FOR_DIALOGUE_TO_FINISH decide when Update may
 * call ProgressFlow again. Observers are told through handler when a dialogue starts, progresses,
 * ends or is stopped, and play-session changes clear all pending work.
 */
#region Namespaces
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using TalvaTix.Utilities;

using Articy.Unity;
using ArticyEntity = Articy.Pelvebex.Entity;
using Dialogue = Articy.Pelvebex.Dialogue;
using DialogueFragment = Articy.Pelvebex.DialogueFragment;
using Jump = Articy.Pelvebex.Jump;
#endregion

namespace TalvaTix
{
  public class DialogPlayer : ExtendedBehavior, IArticyFlowPlayerCallbacks, ISubject<DialogPlayerEventArgs>, IObserver<PlaySessionEventArgs>
  {
    #region Properties

    /// <summary>
    /// Taken from the same GameObject in Initialize; every flow method dereferences it, so
    /// Initialize must run before Update or PlayDialog.
    /// </summary>
    public ArticyFlowPlayer FlowPlayer { get; private set; }
    /// <summary>
    /// Switched on and off by the DialogDebug console command through ToggleDebug; may be left
    /// unassigned.
    /// </summary>
    public GameObject DebugCamera;

    /// <summary>
    /// Fragment texts with special meaning in OnFlowPlayerPaused. [END] and [SKIP] must match
    /// exactly, while the others are compared after trimming surrounding whitespace.
    /// </summary>
    private const string DIALOG_END_STR = "[END]";
    private const string DIALOG_SKIP_STR = "[SKIP]";
    private const string DIALOG_WAIT_STR = "[WAIT]";
    private const string DIALOG_RANDOM_STR = "[RANDOM]";
    private const string DIALOG_DELAY_STR = "[DELAY]";
    private const string DIALOG_BRANCH_STR = "[BRANCH]";

    /// <summary>
    /// Multicast delegate behind the ISubject implementation; Attach and Detach edit it, and each
    /// notification checks it for null first.
    /// </summary>
    private System.EventHandler<DialogPlayerEventArgs> handler;

    public string[] History { get { return _history; } }
    private bool _wasPlaying = false;

    /// <summary>
    /// While true, the three ProgressFlow methods return at once. It is set after a spoken or shown
    /// line and cleared by Update, EndDialogue or Instant playback, so the flow advances at most
    /// once per line.
    /// </summary>
    public bool WAIT_FOR_DIALOGUE_TO_FINISH { get; set; }
    /// <summary>
    /// Set when a CompleteTask dialogue enters its character branch; ordinary lines are then passed
    /// over until a [WAIT] fragment clears it.
    /// </summary>
    public bool SKIP_UNTILL_WAIT { get; private set; }

    /// <summary>
    /// Marks that the current line has finished playing, so the next idle frame hides the subtitle
    /// and starts the short gap before progressing.
    /// </summary>
    public bool WasPlaying { get { return _wasPlaying; } set { _wasPlaying = value; } }
    private DialoguePlayData _currentPlayData;
    public DialoguePlayData CurrentPlayData { get { return _currentPlayData; } private set { _currentPlayData = value; } }

    /// <summary>
    /// When false, Update does not start queued dialogues, but a dialogue already playing still
    /// runs to its end.
    /// </summary>
    public bool AutoPlayDialogs { get { return _autoplaydialogs; } set { _autoplaydialogs = value; } }
    private bool _autoplaydialogs = true;

    public VOAudioPlayer VOAudioPlayer
    {
      // Cached lazily. Unity's null comparison on a missing component keeps this true, so
      // GetComponent repeats on each access when no VOAudioPlayer is attached.
      get
      {
        if (_voAudioPlayer == null)
        {
          _voAudioPlayer = GetComponent<VOAudioPlayer>();
        }
        return _voAudioPlayer;
      }
    }

    #endregion


    #region Structs

    /// <summary>
    /// One key=value pair from a fragment's stage directions, produced by GetParameters.
    /// </summary>
    public struct DirectionParameter
    {
      public string id;
      public float value;
    }

    #endregion

    #region PrivateProperties

    /// <summary>
    /// Counts down how long a line without voice-over stays on screen.
    /// </summary>
    private TickTimer _textTimer = new TickTimer();
    /// <summary>
    /// Counts the pause after a line, or the pause set by a [DELAY] fragment. Update only ticks it
    /// once the text timer and voice-over are done.
    /// </summary>
    private TickTimer _delayTimer = new TickTimer();

    /// <summary>
    /// FIFO of pending dialogues; Update plays index 0 when nothing is current, and PlayMode Next
    /// inserts at the front.
    /// </summary>
    public System.Collections.Generic.List<DialoguePlayData> Queue = new System.Collections.Generic.List<DialoguePlayData>();

    /// <summary>
    /// Fixed ring of 100 entries kept newest-first by RecordHistory; unused slots stay null.
    /// </summary>
    private string[] _history = new string[100];
    private VOAudioPlayer _voAudioPlayer;


    #endregion

    #region FlowplayerFunctions

    /// <summary>
    /// Makes the flow player use the database's default global variables and subscribes to
    /// play-session events. It also registers three debug console commands when a console exists,
    /// and initializes voice-over when that component is present.
    /// </summary>
    public override void Initialize()
    {
      FlowPlayer = GetComponent<ArticyFlowPlayer>();
      FlowPlayer.useDefaultGlobalVariables = true;
      FlowPlayer.globalVariables = ArticyDatabase.DefaultGlobalVariables;

      MendelTools.PlaySession.Attach(this as IObserver<PlaySessionEventArgs>);
      if (MendelTools.DebugConsole != null)
      {
        MendelTools.DebugConsole.AddCommand("DialogHistory", PrintDialogueHistory);
        MendelTools.DebugConsole.AddCommand("DialogDebug", ToggleDebug);
        MendelTools.DebugConsole.AddCommand("Localize", DebugChangeLocalization);
      }

      if (VOAudioPlayer != null)
      {
        VOAudioPlayer.Initialize();
      }

      Initialized = true;
    }

    /// <summary>
    /// Runs one step of a small state machine per frame, and only while the session is in progress
    /// or in the main menu. Branches are checked in order: start a queued dialogue, wait for
    /// voice-over, tick the text timer, hide the finished line, tick the delay timer, and finally
    /// advance the flow.
    /// </summary>
    public void Update()
    {
      if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress &&
          MendelTools.PlaySession.CurrentState != PlaySessionState.MainMenu)
        return;

      // The flag is cleared before PlayDialogue because PlayDialogue calls ProgressFlow, which
      // would return immediately while the flag is set.
      if (CurrentPlayData == null && Queue.Count > 0)
      {
        if (!AutoPlayDialogs)
        {
          return;
        }
        Debug.Log("Current null, playing next in queue");
        if (WAIT_FOR_DIALOGUE_TO_FINISH)
        {
          WAIT_FOR_DIALOGUE_TO_FINISH = false;
        }

        // Removal happens after PlayDialogue, and it happens even when PlayDialogue rejects an
        // entry with a null Dialogue, so such an entry cannot block the queue.
        PlayDialogue(Queue[0]);
        Queue.RemoveAt(0);
        return;
      }

      if (CurrentPlayData != null)
      {
        if (VOAudioPlayer != null && VOAudioPlayer.Playing)
        {
          WasPlaying = true;
        }
        else if (_textTimer.Running)
        {
          if (_textTimer.Tick(Time.deltaTime))
          {
            WasPlaying = true;
            _textTimer.Reset();
          }
        }
        else if (WasPlaying)
        {
          Debug.Log("was playing.. hiding");
          MendelTools.UIManager.SubtitleView.Hide();
          if (!_delayTimer.Running)
          {
            _delayTimer.Start(0.3f);
          }
          WasPlaying = false;
        }
        else if (_delayTimer.Running)
        {
          if (_delayTimer.Tick(Time.deltaTime))
          {
            _delayTimer.Reset();
          }
        }
        else
        {
          if (WAIT_FOR_DIALOGUE_TO_FINISH)
          {
            WAIT_FOR_DIALOGUE_TO_FINISH = false;
          }
          ProgressFlow();
        }
      }
    }

    /// <summary>
    /// Callback from the flow player each time it stops on an object. Fragments are matched against
    /// the marker texts; anything else is handled by object type. Every path either advances the
    /// flow, ends the dialogue, or leaves a line showing for Update to time out.
    /// </summary>
    public void OnFlowPlayerPaused(IFlowObject aObject)
    {
      if (!enabled) { return; }

      if (aObject == null)
      {
        RecordHistory("[NULL FLOW OBJECT]");
        Debug.LogError(LogText.DialogError("Flowplayer paused flowobject was null."));
        EndDialogue();
        return;
      }

      {
        DialogueFragment t = aObject as DialogueFragment;
        if (t != null)
        {
          if (handler != null)
          {
            handler(this, DialogPlayerEventArgs.DialogProgress(CurrentPlayData, t));
          }

          Debug.Log(LogText.Dialog("Available branches : " + FlowPlayer.AvailableBranches.Count));
          // A fragment is treated as the last one when its first output pin has no connections,
          // whatever its text.
          bool hasConnections = (t.OutputPins.Count > 0 && t.OutputPins[0].Connections.Count > 0);
          if (!hasConnections || t.Text == DIALOG_END_STR)
          {
            if (!hasConnections) { RecordHistory("[NO CONNECTIONS]"); }
            else { RecordHistory(DIALOG_END_STR); }
            EndDialogue();
          }
          else if (t.Text == DIALOG_SKIP_STR)
          {
            RecordHistory(DIALOG_SKIP_STR);
            ProgressFlow();
          }
          else if (t.Text.Trim() == DIALOG_RANDOM_STR)
          {
            RecordHistory(DIALOG_RANDOM_STR);
            ProgressFlowRandom();
          }
          else if (t.Text.Trim() == DIALOG_BRANCH_STR)
          {
            RecordHistory(DIALOG_BRANCH_STR);
            // Picks the outgoing branch whose speaker matches the play data's CharacterBranch, and
            // falls back to the default branch when none matches.
            ProgressFlowBranch(CurrentPlayData.CharacterBranch);
          }
          else if (t.Text.Trim() == DIALOG_DELAY_STR)
          {
            // A [DELAY] fragment shows nothing. It starts the delay timer for the "w"
            // stage-direction value in seconds and returns without advancing, so Update advances
            // once the timer expires. With no positive "w", Update advances on the next idle
            // frame.
            float w = -1;
            DirectionParameter[] p = GetParameters(t.StageDirections);
            if (p.Length > 0)
            {
              for (int i = 0; i < p.Length; i++)
              {
                if (p[i].id == "w") { w = p[i].value; }
              }
            }
            if (w > 0)
            {
              _delayTimer.Start(w);
            }
            return;
          }
          else if (t.Text.Trim() == DIALOG_WAIT_STR)
          {
            // For BeginTask, [WAIT] ends the dialogue without raising DialogEnd, leaving the
            // remaining fragments unplayed. For CompleteTask, it ends the skipping started at the
            // Dialogue node, so lines after it are played.
            switch (CurrentPlayData.Type)
            {
              case DialogType.Default:
                RecordHistory(DIALOG_WAIT_STR);
                ProgressFlow();
                break;
              case DialogType.BeginTask:
                EndDialogue(false);
                break;
              case DialogType.CompleteTask:
                SKIP_UNTILL_WAIT = false;
                ProgressFlow();
                break;
            }
          }
          else
          {
            // A CompleteTask dialogue skips ordinary lines until it reaches its [WAIT] marker.
            if (CurrentPlayData.Type == DialogType.CompleteTask && SKIP_UNTILL_WAIT)
            {
              ProgressFlow();
              return;
            }

            // Stage-direction keys used here: "w" is the pause after the line, "t" is how long the
            // text stays on screen, and "s" above zero hides the subtitle. When the same key
            // repeats, the last one wins. For example, "t=3; s=1" shows nothing for 3 seconds,
            // with no extra pause.
            float delay = -1f;
            float waitDelay = -1f;
            bool silent = false;

            string displayText = string.Empty;
            if (!string.IsNullOrEmpty(t.Text))
            {
              displayText = t.Text;
            }
            else
            {
              if (t.Text == null) { RecordHistory("[Null or Empty Fragment text]"); }
              else if (t.Text == string.Empty) { RecordHistory("Empty Fragment text]"); }

              RecordHistory("EMPTY OR NULL DIALOG FRAGMENT");
              Debug.Log("Empty dialogue? " + t.Text);
              displayText = "<Empty dialogue>";
            }

            string speakerName = string.Empty;
            {
              ArticyEntity entity = t.Speaker as ArticyEntity;

              if (entity != null && !string.IsNullOrEmpty(entity.DisplayName))
              {
                speakerName = entity.DisplayName;
              }
              else
              {
                RecordHistory("EMPTY OR NULL SPEAKER FRAGMENT");
                speakerName = string.Empty;
              }
            }

            if (!string.IsNullOrEmpty(t.StageDirections))
            {
              DirectionParameter[] parameters = GetParameters(t.StageDirections);
              if (parameters.Length > 0)
              {
                for (int i = 0; i < parameters.Length; i++)
                {
                  if (parameters[i].id == "w")
                  {
                    waitDelay = parameters[i].value;
                  }
                  else if (parameters[i].id == "t")
                  {
                    delay = parameters[i].value;
                  }
                  else if (parameters[i].id == "s")
                  {
                    if (parameters[i].value > 0) { silent = true; }
                    else { silent = false; }
                  }
                }
              }

              // Defaults apply only when stage directions are present: a missing or negative "w"
              // means no pause, and a missing or negative "t" means 4 seconds.
              if (waitDelay < 0f)
              {
                waitDelay = 0f;
              }
              if (delay < 0f)
              {
                delay = 4f;
              }
            }
            else
            {
              // Without stage directions, the display time comes from the word count of the text.
              delay = GetDelayBasedOnTextLenght(t.Text);
              waitDelay = 0f;
            }

            RecordHistory(displayText);
            if (CurrentPlayData != null) { Debug.Log(LogText.Dialog(" Playing  [" + CurrentPlayData.Dialogue.DisplayName + "] : " + displayText)); }
            else { Debug.Log(LogText.Dialog(" Playing  : " + displayText + " (Curren == null)")); }

            if (!string.IsNullOrEmpty(speakerName))
            {
              if (!silent)
              {
                MendelTools.UIManager.SubtitleView.ShowText(speakerName + ": " + displayText);
              }

              // When voice-over plays, no text timer is started; Update then waits on
              // VOAudioPlayer.Playing instead. A failure inside the voice-over call is logged and
              // the line is then timed as if nothing were playing.
              if (MendelTools.AudioManager.BanksLoaded && VOAudioPlayer != null)
              {
                try
                {
                  // One speaker name, compared case-insensitively, passes false as the second
                  // argument; every other speaker passes true.
                  if (speakerName.Equals("Amanda", System.StringComparison.OrdinalIgnoreCase))
                  {
                    VOAudioPlayer.PlayDialogue(t.TechnicalName, false);
                  }
                  else
                  {
                    VOAudioPlayer.PlayDialogue(t.TechnicalName, true);
                  }
                }
                catch (System.Exception e)
                {
                  Debug.LogError("Something went wrong with VO. " + e.Message);
                }
              }
              else
              {
                if (delay < 0)
                {
                  delay = GetDelayBasedOnTextLenght(displayText);
                }
                if (delay > 0)
                {
                  _textTimer.Start(delay);
                }
              }
            }
            else
            {
              // Lines without a speaker show only the text and are never voiced.
              if (!silent)
              {
                MendelTools.UIManager.SubtitleView.ShowText(displayText);
              }
              if (delay > 0)
              {
                _textTimer.Start(delay);
              }
            }

            if (waitDelay > 0f)
              _delayTimer.Start(waitDelay);

            // Blocks further ProgressFlow calls until Update sees the line finish.
            WAIT_FOR_DIALOGUE_TO_FINISH = true;
            return;
          }
        }
        else
        {
          System.Type objectType = aObject.GetType();
          if (objectType == typeof(Dialogue))
          {
            // Only task dialogues act on their Dialogue node by jumping to the character branch.
            // Other types stay paused here until Update's idle step calls ProgressFlow.
            if (CurrentPlayData.Type == DialogType.BeginTask || CurrentPlayData.Type == DialogType.CompleteTask)
            {
              if (CurrentPlayData.Type == DialogType.CompleteTask)
              {
                SKIP_UNTILL_WAIT = true;
              }
              ProgressFlowBranch(CurrentPlayData.CharacterBranch);
            }
          }
          else if (objectType == typeof(Jump))
          {
            Jump j = aObject as Jump;
            if (j.Target != null)
            {
              Debug.Log(LogText.Dialog("Jump to => " + j.Target.name));
            }
            else
            {
              Debug.Log(LogText.Dialog("Jump"));
            }
            ProgressFlow();
          }
          else if (objectType == typeof(Articy.Pelvebex.Hub))
          {
            Articy.Pelvebex.Hub h = aObject as Articy.Pelvebex.Hub;
            // A hub with no outgoing branches ends the dialogue instead of calling Play.
            if (FlowPlayer.AvailableBranches.Count > 0)
            {
              ProgressFlow();
            }
            else
            {
              Debug.Log(LogText.JustNo("No available branches with " + h.DisplayName, true));
              EndDialogue();
            }
          }
          else
          {
            Debug.Log(LogText.Dialog("Unsupported type " + objectType.Name));
            ProgressFlow();
          }
        }
      }
    }

    /// <summary>
    /// Counts space-separated tokens, so repeated spaces add empty tokens. Fewer than 3 tokens give
    /// 1.5 seconds, 3 to 7 give 2.5 seconds, and 8 or more give 4 seconds. For example, "Hold the
    /// door" has 3 tokens and gives 2.5.
    /// </summary>
    public float GetDelayBasedOnTextLenght(string text)
    {
      string[] s = text.Split(' ');
      if (s.Length < 3)
      {
        return 1.5f;
      }
      else if (s.Length < 8)
      {
        return 2.5f;
      }
      return 4f;
    }

    /// <summary>
    /// Editor context-menu check of GetParameters. The input includes a comma decimal and a
    /// trailing separator; it logs derp 1.3, pooki 15 and harhar 2.
    /// </summary>
    [ContextMenu("test param")]
    public void TestParameters()
    {
      DirectionParameter[] p = GetParameters(" derp= 1.3; pooki=15.0; harhar=2,0; ");
      for (int i = 0; i < p.Length; i++)
      {
        Debug.Log("ID: " + p[i].id + " Value : " + p[i].value);
      }
    }


    /// <summary>
    /// Lower-cases the whole string, splits on ';', then splits each part on '='. Empty parts are
    /// skipped. Parts without exactly one '=' are logged and dropped. Commas become dots so "2,0"
    /// parses as 2. A value that fails to parse keeps the struct default of 0, and the entry is
    /// still added.
    /// </summary>
    public DirectionParameter[] GetParameters(string directions)
    {
      directions = directions.Trim();
      directions = directions.ToLower();
      List<DirectionParameter> parameters = new List<DirectionParameter>();

      string[] singleDirs = directions.Split(';');
      for (int i = 0; i < singleDirs.Length; i++)
      {
        if (string.IsNullOrEmpty(singleDirs[i])) { continue; }
        string[] s = singleDirs[i].Split('=');
        if (s.Length == 2)
        {
          DirectionParameter d = new DirectionParameter();
          d.id = s[0].Trim();
          float val = -1f;
          s[1] = s[1].Replace(',', '.');
          // The invariant culture keeps parsing independent of the device locale, and
          // NumberStyles.Float accepts the whitespace around the value.
          if (float.TryParse(s[1], NumberStyles.Float, CultureInfo.InvariantCulture, out val))
          {
            d.value = val;
          }
          parameters.Add(d);
        }
        else
        {
          Debug.LogError(LogText.DialogError("invalid parameter \"" + singleDirs[i] + "\""));
          continue;
        }
      }
      return parameters.ToArray();
    }

    public void OnBranchesUpdated(IList<Branch> aBranches)
    {
      if (!enabled) { return; }
    }

    public void CustomPlayDialogue()
    {
      if (CurrentPlayData == null)
      {
        return;
      }
    }

    #endregion

    /// <summary>
    /// Prints entries newest first and skips the null slots that were never written.
    /// </summary>
    public void PrintDialogueHistory(string[] args)
    {
      if (History.Length == 0)
      {
        MendelTools.DebugConsole.AddMessage("DialogPlayer history has no entries.");
      }
      else
      {
        MendelTools.DebugConsole.AddMessage("DialogPlayer History:");
        for (int i = 0; i < History.Length; i++)
        {
          if (History[i] != null)
          {
            MendelTools.DebugConsole.AddMessage(History[i]);
          }
        }
      }
    }

    #region RecordDialog
    /// <summary>
    /// Builds one log entry listing the dialogue's direct children. Fragments appear with their
    /// speaker name when there is one, and other children appear as their type name.
    /// </summary>
    private void DebugLogDialogue(Dialogue dialogue)
    {
      string logstring = string.Empty;

      for (int i = 0; i < dialogue.Children.Count; i++)
      {
        DialogueFragment d = dialogue.Children[i] as DialogueFragment;
        if (d != null)
        {
          ArticyEntity e = d.Speaker as ArticyEntity;
          if (e != null)
          {
            logstring += (" [" + e.DisplayName + " : " + d.Text + "] \n");
          }
          else
          {
            logstring += (" [" + d.Text + "] \n");
          }
        }
        else
        {
          logstring += dialogue.Children[i].GetType();
        }
      }
      if (dialogue.Children.Count == 0)
      {
        logstring += "No children";
      }
      Debug.Log(LogText.Dialog(logstring));
    }
    #endregion

    #region DialogPlayerFunctions

    /// <summary>
    /// Routes a request by its PlayMode. Queue and unknown modes append, Next goes to the front,
    /// and Instant stops the current dialogue (raising DialogEnd and DialogStopped) and starts at
    /// once. Ignore plays only when the queue is empty, and only if nothing is playing or the
    /// current dialogue is also an Ignore one, which it replaces; otherwise the request is dropped.
    /// </summary>
    public void PlayDialog(DialoguePlayData playData)
    {
      if (playData == null)
      {
        Debug.LogError(LogText.DialogError(GetType().Name + ": Given dialog was null."), this);
        RecordHistory("[Attempted to play null-dialogue]");
        return;
      }

      DebugLogDialogue(playData.Dialogue);

      switch (playData.PlayMode)
      {
        case DialogPlayMode.Queue:
          Queue.Add(playData);
          break;
        case DialogPlayMode.Instant:
          if (CurrentPlayData != null)
          {
            EndCurrentDialogue();
          }
          WAIT_FOR_DIALOGUE_TO_FINISH = false;
          PlayDialogue(playData);
          break;
        case DialogPlayMode.Next:
          Queue.Insert(0, playData);
          break;
        case DialogPlayMode.Ignore: //for an dialog event that can play in addition to ongoing dialogue
          if (Queue.Count == 0)
          {
            if (CurrentPlayData == null)
            {
              PlayDialogue(playData);
            }
            else if (CurrentPlayData.PlayMode == DialogPlayMode.Ignore)
            {
              EndCurrentDialogue();
              PlayDialogue(playData);
            }
          }
          break;
        default:
          Queue.Add(playData);
          break;
      }
    }

    /// <summary>
    /// Captures the play data before EndDialogue clears it, so observers get DialogEnd and then,
    /// when notify is true, DialogStopped for the same data. It also stops any voice-over still
    /// playing.
    /// </summary>
    public void EndCurrentDialogue(bool notify = true)
    {
      Debug.Log("ending current dialogue");
      DialoguePlayData temp = CurrentPlayData;
      EndDialogue();
      WasPlaying = false;
      if (VOAudioPlayer != null && VOAudioPlayer.Playing)
      {
        VOAudioPlayer.StopPlaying();
      }

      if (handler != null && notify)
      {
        handler(this, DialogPlayerEventArgs.DialogStopped(temp));
      }
    }

    /// <summary>
    /// Resets all per-dialogue state: the wait flag, current data, both timers and the subtitle
    /// text. Clearing CurrentPlayData lets Update pick the next queued dialogue on a later frame.
    /// </summary>
    public void EndDialogue(bool notify = true)
    {
      if (CurrentPlayData != null && CurrentPlayData.Dialogue != null)
      {
        Debug.Log(LogText.Dialog("End dialogue for " + CurrentPlayData.Dialogue));
      }
      WAIT_FOR_DIALOGUE_TO_FINISH = false;

      DialoguePlayData temp = CurrentPlayData;
      CurrentPlayData = null;
      _textTimer.Reset();
      _delayTimer.Reset();
      MendelTools.UIManager.SubtitleView.HideText();

      if (handler != null && notify)
      {
        handler(this, DialogPlayerEventArgs.DialogEnd(temp));
      }
    }

    /// <summary>
    /// Callers must have cleared WAIT_FOR_DIALOGUE_TO_FINISH, otherwise the ProgressFlow call below
    /// does nothing and the dialogue never starts moving. DialogStart is raised after ProgressFlow.
    /// </summary>
    private void PlayDialogue(DialoguePlayData targetDialogue)
    {
      if (targetDialogue.Dialogue == null)
      {
        Debug.LogError("Given dialogue was null", this);
        return;
      }

      Debug.Log(LogText.Dialog("Starting to play dialogue : " + targetDialogue.Dialogue.DisplayName));
      RecordHistory("Starting to play dialogue : " + targetDialogue.Dialogue.DisplayName);

      CurrentPlayData = targetDialogue;
      FlowPlayer.StartOn = CurrentPlayData.Dialogue;
      ProgressFlow();

      if (handler != null)
      {
        handler(this, DialogPlayerEventArgs.DialogStart(CurrentPlayData));
      }
    }

    /// <summary>
    /// Appends to the queue whatever the data's PlayMode is; only null data or a null Dialogue is
    /// rejected.
    /// </summary>
    public void AddDialogue(DialoguePlayData playData)
    {
      if (playData != null && playData.Dialogue != null)
      {
        Queue.Add(playData);
      }
      else
      {
        Debug.LogError(LogText.DialogError("failed to add dailog because data was null"), this);
      }
    }

    #endregion

    #region FlowCtontrol

    /// <summary>
    /// Advances along the default branch. With no branches available, it ends the dialogue instead.
    /// Play is only called when a start object has been set.
    /// </summary>
    private void ProgressFlow()
    {
      if (WAIT_FOR_DIALOGUE_TO_FINISH) { return; }

      if (FlowPlayer.AvailableBranches.Count == 0)
      {
        Debug.LogError(LogText.DialogError("No Available branches!"));
        EndDialogue();
        return;
      }

      RecordHistory("Progress flow - " + FetchFlowplayerState());
      if (FlowPlayer.StartOn != null)
        FlowPlayer.Play();
    }

    /// <summary>
    /// Same guards as ProgressFlow, but lets the flow player choose a branch at random, for
    /// [RANDOM] fragments.
    /// </summary>
    private void ProgressFlowRandom()
    {
      if (WAIT_FOR_DIALOGUE_TO_FINISH) { return; }

      if (FlowPlayer.AvailableBranches.Count == 0)
      {
        Debug.LogError(LogText.DialogError("No Available branches!"));
        EndDialogue();
        return;
      }

      RecordHistory("Progress flow - " + FetchFlowplayerState());
      FlowPlayer.PlayRandom();
    }

    /// <summary>
    /// Ends the dialogue when the requested character is dead. Otherwise it plays the first branch
    /// whose target fragment's speaker DisplayName equals the enum name case-insensitively; for
    /// example, Characters.Saito matches a speaker named "SAITO". Targets that are not fragments
    /// are logged and skipped, and with no match the default branch is played.
    /// </summary>
    private void ProgressFlowBranch(Characters character)
    {
      if (WAIT_FOR_DIALOGUE_TO_FINISH) { return; }

      if (FlowPlayer.AvailableBranches.Count == 0)
      {
        Debug.LogError(LogText.DialogError("No Available branches!"));
        EndDialogue();
        return;
      }

      if (IsCharacterDead(character))
      {
        Debug.LogWarning(LogText.DialogError("Unable to play Character branch because the character is DEAD. Ending dialog!"));
        EndDialogue();
        return;
      }

      Branch branch = null;
      for (int i = 0; i < FlowPlayer.AvailableBranches.Count; i++)
      {
        DialogueFragment d = FlowPlayer.AvailableBranches[i].Target as DialogueFragment;
        if (d != null)
        {
          ArticyEntity entity = d.Speaker as ArticyEntity;
          if (entity != null && !string.IsNullOrEmpty(entity.DisplayName) && (character.ToString().ToLower() == entity.DisplayName.ToLower()))
          {
            Debug.Log("valid for character found : " + character);
            branch = FlowPlayer.AvailableBranches[i];
            break;
          }
        }
        else
        {
          Debug.LogError(LogText.DialogError("AvailableBranch target is null"));
        }
      }

      if (branch != null)
      {
        Debug.Log(LogText.Dialog("Playing " + CurrentPlayData.Dialogue.DisplayName + " with " + character.ToString() + " branch"), this);
        FlowPlayer.Play(branch);
      }
      else
      {
        Debug.LogWarning(LogText.Dialog("Available branches did not contain branch for character " + character.ToString()));
        FlowPlayer.Play();
      }
    }
    #endregion

    #region Debug

    public void ToggleDebug(string[] args)
    {
      ToggleDebug();
    }

    /// <summary>
    /// Console form "Localize &lt;language&gt;"; args[0] is taken as the command itself, so the
    /// language is args[1]. Errors from the database are logged, not thrown.
    /// </summary>
    public void DebugChangeLocalization(string[] args)
    {
      if (args.Length > 1)
      {
        var Lang = args[1];
        if (!string.IsNullOrEmpty(Lang))
        {
          try
          {
            ArticyDatabase.Localization.Language = Lang;
          }
          catch (System.Exception e)
          {
            Debug.LogError(LogText.System("Localization change resulted in exception : " + e.Message));
          }
        }
      }
    }

    public void ToggleDebug()
    {
      if (DebugCamera != null)
      {
        if (DebugCamera.activeInHierarchy)
        {
          DebugCamera.SetActive(false);
        }
        else
        {
          DebugCamera.SetActive(true);
        }
      }
    }
    #endregion

    #region helpers

    /// <summary>
    /// Builds a one-line summary of the flow player's start object, paused object and branch count
    /// for history entries.
    /// </summary>
    public string FetchFlowplayerState()
    {
      string text = "(FlowPlayer state: ";
      if (FlowPlayer == null)
      {
        text += "null";
      }

      if (FlowPlayer.StartOn != null)
      {
        text += "[StartOn = " + FlowPlayer.StartOn.GetType().Name + "]";
      }
      else
      {
        text += "[StartOn = null]";
      }

      if (FlowPlayer.PausedOn != null)
      {
        text += "[PausedOn = " + FlowPlayer.PausedOn.GetType().Name + "]";
      }
      else
      {
        text += "[PausedOn = null]";
      }

      if (FlowPlayer.AvailableBranches != null)
      {
        text += "[AvailableBranches = count: " + FlowPlayer.AvailableBranches.Count + "]";
      }
      else
      {
        text += "[AvailableBranches = null]";
      }
      text += ")";
      return text;
    }

    /// <summary>
    /// Shifts every entry one slot toward the end, so the oldest of the 100 entries is lost, then
    /// stores the new text at index 0.
    /// </summary>
    public void RecordHistory(string displayText)
    {
      if (History == null || History.Length == 0)
      {
        for (int i = 0; i < History.Length; i++)
        {
          if (History[i] == null)
          {
            History[i] = string.Empty;
          }
        }
      }

      for (int i = History.Length - 1; i > 0; i--)
      {
        History[i] = History[i - 1];
      }

      History[0] = displayText;
    }

    /// <summary>
    /// Returns true on failure, meaning the default global variables or their variable set are
    /// missing.
    /// </summary>
    public bool CheckArticyFailure()
    {
      bool test = (ArticyDatabase.DefaultGlobalVariables != null && ArticyDatabase.DefaultGlobalVariables.Variables != null);
      if (!test)
      {
        Debug.LogError(LogText.DialogError("Articy DefaultGlobalVariables are null"));
        return true;
      }

      return false;
    }

    /// <summary>
    /// Reads each character's death flag from the global variables. When the variables are missing,
    /// or for characters not listed, it returns false, so that character counts as alive.
    /// </summary>
    public bool IsCharacterDead(Characters characters)
    {
      if (CheckArticyFailure()) { return false; }

      bool r = false;
      switch (characters)
      {
        case Characters.Yutani:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<bool>("YUTANI.DEAD", true);
          break;
        case Characters.Thorncroft:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<bool>("THORNCROFT.DEAD", true);
          break;
        case Characters.Studwick:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<bool>("STUDWICK.DEAD", true);
          break;
        case Characters.Saito:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<bool>("SAITO.DEAD", true);
          break;
        default:
          break;
      }
      return r;
    }

    /// <summary>
    /// Returns the stored death location for the character, or 0 when the variables are missing or
    /// the character is not listed.
    /// </summary>
    public int WhereCharacterDied(Characters characters)
    {
      if (CheckArticyFailure()) { return 0; }
      int r = 0;
      switch (characters)
      {
        case Characters.Yutani:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<int>("YUTANI.YUTANI_DIED_ON", true);
          break;
        case Characters.Thorncroft:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<int>("THORNCROFT.THORNCROFT_DIED_ON", true);
          break;
        case Characters.Studwick:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<int>("STUDWICK.STUDWICK_DIED_ON", true);
          break;
        case Characters.Saito:
          r = Articy.Unity.ArticyDatabase.DefaultGlobalVariables.GetVariableByString<int>("SAITO.SAITO_DIED_ON", true);
          break;
        default:
          break;
      }
      return r;
    }

    /// <summary>
    /// Counts the four tracked characters that are not flagged dead, giving 0 to 4; when the
    /// variables are missing, all four count as alive.
    /// </summary>
    public int ActorsAliveCount()
    {
      int alive = 0;
      if (!IsCharacterDead(Characters.Yutani)) alive++;
      if (!IsCharacterDead(Characters.Studwick)) alive++;
      if (!IsCharacterDead(Characters.Thorncroft)) alive++;
      if (!IsCharacterDead(Characters.Saito)) alive++;
      return alive;
    }

    #endregion

    #region subjectObserver
    /// <summary>
    /// Removing before adding keeps an observer from being subscribed twice. The new observer alone
    /// then receives an Attach event right away.
    /// </summary>
    public void Attach(IObserver<DialogPlayerEventArgs> observer)
    {
      if (observer == null)
      {
        Debug.LogError(GetType().Name + "attempted to attach null-observer", this);
        return;
      }
      handler -= observer.HandleEvent;
      handler += observer.HandleEvent;
      observer.HandleEvent(this, DialogPlayerEventArgs.Attach());
    }

    public void Detach(IObserver<DialogPlayerEventArgs> observer)
    {
      handler -= observer.HandleEvent;
    }

    /// <summary>
    /// Entering the main menu, moving to the next level and restarting all drop queued dialogues
    /// and end the current one with a DialogEnd notification.
    /// </summary>
    public void HandleEvent(object sender, PlaySessionEventArgs args)
    {
      switch (args.Event)
      {

        case PlaySessionEventArgs.EventType.EnterMainMenu:
          Queue.Clear();
          if (CurrentPlayData != null)
          {
            EndDialogue();
          }
          break;
        case PlaySessionEventArgs.EventType.MoveToNextLevel:
          Queue.Clear();
          if (CurrentPlayData != null)
          {
            EndDialogue();
          }
          break;
        case PlaySessionEventArgs.EventType.RestartSession:
          Queue.Clear();
          if (CurrentPlayData != null)
          {
            EndDialogue();
          }
          break;
      }
    }
    #endregion

  }

  #region DialogPlayData

  /// <summary>
  /// Describes one play request: the dialogue, how it enters the queue, its task type and the
  /// character branch used by [BRANCH] and task dialogues. Being serializable lets Unity store it
  /// in inspector fields.
  /// </summary>
  [System.Serializable]
  public class DialoguePlayData
  {
    public Dialogue Dialogue;
    public DialogPlayMode PlayMode;
    public DialogType Type;

    private bool _isWarning = false;

    public bool IsWarning { get { return _isWarning; } set { _isWarning = value; } }

    public Characters CharacterBranch;

    /// <summary>
    /// Leaves every field at its default, so Dialogue is null until assigned and the enums take
    /// their zero values.
    /// </summary>
    public DialoguePlayData()
    {
    }
    /// <summary>
    /// Uses the Default type and an unspecified character branch.
    /// </summary>
    public DialoguePlayData(Dialogue dialogue, DialogPlayMode mode)
    {
      Dialogue = dialogue;
      PlayMode = mode;
      Type = DialogType.Default;
      CharacterBranch = Characters.Unspecified;
    }
    public DialoguePlayData(Dialogue dialogue, DialogPlayMode mode, DialogType type)
    {
      Dialogue = dialogue;
      PlayMode = mode;
      Type = type;
      CharacterBranch = Characters.Unspecified;
    }

    public DialoguePlayData(Dialogue dialogue, DialogPlayMode mode, DialogType type, Characters charBranch)
    {
      Dialogue = dialogue;
      PlayMode = mode;
      Type = type;
      CharacterBranch = charBranch;
    }




  }
  #endregion

}
