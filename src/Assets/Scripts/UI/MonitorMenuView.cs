/*
 * Keeps the monitor buttons in step with the monitor system's camera list. While enabled, the view
 * is attached to the system. On the attach notification and on each collection change, cameras are
 * handed to the buttons in order and any extra buttons are cleared.
 */
using static MendelTools;
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
	public class MonitorMenuView : MenuView, IObserver<CollectionEventArgs<MonitorCamera>>
	{
		public GameObject MonitorButtonsParent;
		MonitorButton[] _monitorButtons;
		public MonitorButton[] MonitorButtons
		{
			get
			{
				if (_monitorButtons == null)
				{
					// Looked up once on first access and cached, so buttons added later are not
					// picked up.
					_monitorButtons = MonitorButtonsParent.GetComponentsInChildren<MonitorButton>();
				}
				return _monitorButtons;
			}
		}

		public override void Initialize ()
		{
			if (MonitorButtonsParent == null)
			{
				Debug.LogError(LogText.SystemError("MonitorButtonsParent has not been assigned!"), this);
			}
			else 
			{
				Initialized = true;
			}
		}

		#region Obserber pattern

		protected override void OnEnable()
		{
			base.OnEnable ();
			MonitorSystem.Attach(this);
		}

		protected override void OnDisable()
		{
			base.OnDisable ();
			MonitorSystem.Detach(this);
		}

		void MonitorButtonUpdate(MonitorCamera[] cameras)
		{
			for (int i = 0; i < MonitorButtons.Length; i++)
			{
				// For example, with three cameras and five buttons, buttons 0 to 2 get cameras and
				// buttons 3 and 4 get null. Cameras beyond the button count are ignored.
				if (i < cameras.Length)
				{
					MonitorButtons[i].SetCamera(cameras[i]);
				}
				else
				{
					MonitorButtons[i].SetCamera(null);
				}
			}
		}

		public void HandleEvent(object sender, CollectionEventArgs<MonitorCamera> args)
		{
			if (ExtendedBehavior.ApplicationQuitting)
				return;
			
			if (args.Event == CollectionEventArgs<MonitorCamera>.EventType.CollectionChanged)
			{
				MonitorButtonUpdate(args.Items);
			}
			else if (args.Event == CollectionEventArgs<MonitorCamera>.EventType.Attached)
			{
				MonitorButtonUpdate(args.Items);
			}
		}
		#endregion
	}
}
