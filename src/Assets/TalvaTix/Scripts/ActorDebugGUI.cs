/*
 * Records a per-frame debug history of AI controllers and replays it as labelled boxes over the
 * map view. OnEnable snapshots every AIController in the loaded scenes once, using GetCompUtility.
 * Each Update, Capture formats every active controller's state into text and adds it to the
 * current time frame, and Update then advances tick so the next capture opens a new frame. OnGUI
 * draws a door-spam warning, then shows the frame that historySlider selects, with a toggle button
 * per actor. NextHistorySample moves that slider forward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LannovanRandomUtils;
using UnityEngine;
using Math = System.Math;

namespace TalvaTix
{
	/// <summary>
	/// One controller's sample: the GUID that keys both the controller and visibility dictionaries,
	/// its world position, and the text block Capture built.
	/// </summary>
	public class DebugHistoryKeyFrame
	{
		public string aiGUID;
		public Vector3 postion;
		public string state;
	}

	/// <summary>
	/// All keyframes taken in one Update, stamped with Time.time when that Update's first keyframe
	/// is added.
	/// </summary>
	public class DebugHistoryTimeFrame
	{
		public float time;
		public List<DebugHistoryKeyFrame> keyframes;
	}

	public class ActorDebugGUI : MonoBehaviour
	{
		Dictionary<string, AIController> allAIControllers;
		public static ActorDebugGUI instance;
		public bool amandaAttacksDisabled;
		/// <summary>
		/// Grows by one frame for each Update that finds at least one active controller; nothing
		/// here trims it.
		/// </summary>
		public List<DebugHistoryTimeFrame> debugHistory = new List<DebugHistoryTimeFrame>();

		/// <summary>
		/// 1 selects the newest frame; OnGUI maps the value linearly onto frame indices.
		/// </summary>
		[Range(0, 1)]
		public float historySlider = 1f;

		/// <summary>
		/// Creates the component only in detailed AI debug mode or in the editor, and only once,
		/// because OnEnable sets instance as soon as the component is added to the new active
		/// object.
		/// </summary>
		public static void TryCreate()
		{
			if (!AIController.DetailedAIDebugMode &&
				!Application.isEditor) return;

			if (instance != null) return;

			GameObject inst = new GameObject("ActorDebugGUI");
			inst.AddComponent<ActorDebugGUI>();
		}

		private Camera mapViewCamera;
		/// <summary>
		/// True means that controller's box is drawn; the small "x" button flips the value.
		/// </summary>
		Dictionary<string, bool> visibleAIGUIDs;

		private void OnEnable()
		{
			instance = this;
			// The snapshot is taken once, so controllers created later are not tracked; duplicate
			// GUIDs make ToDictionary throw.
			allAIControllers = GetCompUtility.GetAllComponentsOfTypeFromRootGos<AIController>(true)
				.ToDictionary(x => x.GUID, x => x);
			visibleAIGUIDs = new Dictionary<string, bool>();
			foreach (var x in allAIControllers)
				visibleAIGUIDs.Add(x.Key, true);
		}

		private StringBuilder sb = new StringBuilder();

		double lastOnGUITick;
		public bool playing;
		/// <summary>
		/// Frame index drawn by the last OnGUI, which NextHistorySample steps from.
		/// </summary>
		int lastSampledIndex;

		void OnGUI()
		{

			// The door-spam box is drawn even outside detailed debug mode, and alternates between
			// red and yellow every half second.
			if (BaseDoor.doorSpamsDetected > 0)
			{
				var c = GUI.color;
				GUI.color = Time.time % 1f > 0.5f ? Color.red : Color.yellow;
				GUI.Box(new Rect(new Vector2(Screen.width * 0.25f, 10), new Vector2(200, 50)), "door spam detected.\nlast door cooldown set: " + BaseDoor.lastDoorCooldownSet);
				GUI.color = c;
			}

			if (!AIController.DetailedAIDebugMode) return;
			if (debugHistory.Count == 0) return;

			// Example: with 11 frames and a slider value of 0.55, Lerp gives 5.5, which truncates
			// to index 5.
			lastSampledIndex = (int) Mathf.Lerp(0, debugHistory.Count - 1, historySlider);

			// The yellow tint shows that an older frame is on screen, not the latest one.
			if (lastSampledIndex != debugHistory.Count - 1)
			{
				GUI.color = Color.yellow;
			}

			GUI.changed = true;
			string buttonText = amandaAttacksDisabled ? "amanda attacks disabled " + (Time.time % 5f < 2.5f ? "!!!!!" : string.Empty) : "disable amanda attacks";
			if (GUI.Button(new Rect(new Vector2(Screen.width * 0.5f, 10), new Vector2(200, 50)), buttonText))
				amandaAttacksDisabled = !amandaAttacksDisabled;

			foreach (var keyframe in debugHistory[lastSampledIndex].keyframes)
			{
				// Capture sets mapViewCamera before it adds any frame, so it is set whenever
				// history is non-empty. The y flip converts the bottom-up screen point into GUI
				// coordinates, which run top-down.
				Vector3 actual = mapViewCamera.WorldToScreenPoint(keyframe.postion);
				actual.y = Screen.height - actual.y;
				if (visibleAIGUIDs[keyframe.aiGUID])
				{
					// AppendLine ends every line with a newline, so the count equals the line
					// count; six lines give 102 px, clamped to 17..999.
					var height = Mathf.Clamp(keyframe.state.Count(x => x == '\n') * 17, 17, 999);
					GUI.Box(new Rect(actual, new Vector2(200, height)), keyframe.state);
				}
				// The button is drawn even for hidden actors, so they can be shown again.
				if (GUI.Button(new Rect((Vector2)(actual - new Vector3(10, 10)), new Vector2(17, 17)), "x")) 
					visibleAIGUIDs[keyframe.aiGUID] = !visibleAIGUIDs[keyframe.aiGUID];
			}
		}
		
		[InspectorButton]
		public void NextHistorySample()
		{
			// Turns the next frame's time into a 0..1 position between the first and last frame
			// times; lastSampledIndex must be below the last index.
			historySlider = Mathf.InverseLerp(debugHistory[0].time, debugHistory[debugHistory.Count - 1].time,  debugHistory[lastSampledIndex+1].time);
		}

		public int tick;

		void Update()
		{
			Capture();
			// After Capture, tick equals Count, so the first active controller of the next Capture
			// finds them equal and opens a new frame.
			tick = debugHistory.Count;
		}

		void Capture()
		{
			// If the map view camera can't be reached, any exception along that chain skips this
			// capture.
			try { mapViewCamera = MendelTools.GameViewController.MapGameView.GameViewCamera; }
			catch (System.Exception) { return; }

			if (!isActiveAndEnabled) return;

			foreach (var kvp in allAIControllers)
			{
				var apCtrl = kvp.Value;
				if (!apCtrl.isActiveAndEnabled) continue;
				// One builder is reused for every controller, so it is emptied before each one.
				sb.Length = 0;
				Vector3 actual = mapViewCamera.WorldToScreenPoint(apCtrl.transform.position);
				actual.y = Screen.height - actual.y;

				sb.AppendLine(apCtrl.transform.parent.gameObject.name);
				// Latest action key, followed by its value rounded to one decimal.
				sb.AppendLine(apCtrl.debugLatestExecutedAction.Key + " " + Math.Round(apCtrl.debugLatestExecutedAction.Value, 1));

				var npc = apCtrl as NPC;
				if (npc != null)
				{
					if (npc.Actor.IsAlive)
						sb.AppendLine("State :" + npc.State);
					else sb.AppendLine("dead");
					sb.AppendLine("kllZne:" + (npc.myKillZone != null ? npc.myKillZone.name : "NULL") + " blockd:" + npc.RecentlyBlockedByDoor);
					sb.AppendLine("dangerLevel:" + npc.NpcContext.dangerLevel.ToString("0.00") + " IsScared:" + npc.IsScared);
				}

				var alien = apCtrl as Alien;
				if (alien != null)
				{
					sb.AppendLine("IsInDucts:" + alien.IsInDucts);
					sb.AppendLine("chaseState:" + alien.GetChaseState());
					sb.AppendLine("can airduct entrance:" + alien.AreAirductEntrancesEnabled);
					sb.AppendLine("amanda interest: " + alien.amandaInterest);
				}
				if (apCtrl.Actor.CurrentObjective != null)
				{
					sb.AppendLine("objective: " + apCtrl.Actor.CurrentObjective.name);
				}
				if (apCtrl.Actor.isHavingNavigationDifficulties)
				{
					sb.AppendLine("\nnavErr:");
					sb.AppendLine("   for:" + apCtrl.Actor.hasHadNavDifficultiesForTimer.ToString("0.00"));
					// Keeps only the first four characters of the enum name as a short label, e.g.
					// PathDoesntTerminateAtDestionation becomes "Path".
					sb.AppendLine("   " + apCtrl.Actor.lastNavDifficultyType.ToString().Substring(0, 4));
					if (apCtrl.Actor.lastNavDifficultyType == NavigationDifficultyType.PathDoesntTerminateAtDestionation)
						sb.AppendLine("   cornDestDiff:" + apCtrl.Actor.lastNavDiffDestLastCornDiff.ToString("0.00"));
				}
				sb.AppendLine("hideCommandGreySolved:" + apCtrl.Actor.hideCommandGreySolved);
				var str = sb.ToString();

				// True only for the first active controller in this call; later controllers append
				// to frame[tick].
				var lastTickHasBeenCaptured = debugHistory.Count == tick;
				if (lastTickHasBeenCaptured)
				{
					debugHistory.Add(new DebugHistoryTimeFrame() { time = Time.time, keyframes = new List<DebugHistoryKeyFrame>() });
				}
				debugHistory[tick].keyframes.Add(new DebugHistoryKeyFrame() { aiGUID = kvp.Key, postion = apCtrl.transform.position, state = str });
			}
		}
	}
}

/// <summary>
/// Walks the root objects of every loaded scene and collects matching components from them and
/// their children, including inactive ones when includeDisabled is true.
/// </summary>
public static class GetCompUtility
{
	public static List<T> GetAllComponentsOfTypeFromRootGos<T>(bool includeDisabled = true)
	{
		return Enumerable.Range(0, UnityEngine.SceneManagement.SceneManager.sceneCount)
			.Select(UnityEngine.SceneManagement.SceneManager.GetSceneAt)
			.SelectMany(x => x.GetRootGameObjects())
			.SelectMany(x => x.GetComponentsInChildren<T>(includeDisabled))
			.ToList();
	}
}
