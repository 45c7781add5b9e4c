/*
 * Base menu view. Show and Hide toggle the GameObject and the Visible flag, and they notify
 * attached observers through one handler delegate only when the state actually changes. While
 * Disabled, Show does nothing, and disabling a visible view hides it first.
 */
using System;
using UnityEngine;


namespace TalvaTix.UI
{
	public class MenuView : ExtendedBehavior, ISubject<MenuViewEventArgs>
	{
		public bool ShowOnStart;
		protected EventHandler<MenuViewEventArgs> handler;

		void Start()
		{
			if (ShowOnStart)
			{
				MenuViewController.ChangeView(this, true);
			}
		}

		public override void Initialize()
		{
			Initialized = true;
		}

		public bool Visible { get; protected set; }
		public bool Disabled { get; private set;}

		public void SetDisabled(bool value)
		{
			if (value && Visible)
			{
				Hide();
			}
			Disabled = value;
		}

		public virtual void ShowMenuView()
		{
			MenuViewController.ChangeView (this);
		}
		public virtual void ShowPreviousView()
		{
			MenuViewController.PreviousView ();
		}
		public virtual void Show()
		{
			if (Disabled)
				return;
			if (!Visible)
			{
				gameObject.SetActive(true);
				Visible = true;
				if (handler != null)
				{
					handler(this, MenuViewEventArgs.Visible());
				}
			}
		}
		public virtual void Hide()
		{
			if (Visible)
			{
				gameObject.SetActive(false);
				Visible = false;
				if (handler != null)
				{
					handler(this, MenuViewEventArgs.Hidden());
				}
			}
		}

		/// <summary>
		/// A null view only logs an error and changes nothing.
		/// </summary>
		protected virtual void ShowMenuView(MenuView view, bool value)
		{
			if (view != null)
			{
				if (value)
				{
					view.Show();
				}
				else 
				{
					view.Hide();
				}
			}
			else 
			{
				Debug.LogError(LogText.SystemError("Given View was null."));
				return;
			}
		}

		// Observer patterns
		public void Attach(IObserver<MenuViewEventArgs> observer)
		{
			// Removing before adding stops a repeated Attach from registering the same observer
			// twice. The observer then receives an Attach event right away.
			handler -= observer.HandleEvent;
			handler += observer.HandleEvent;
			observer.HandleEvent(this, MenuViewEventArgs.Attach());
		}

		public void Detach(IObserver<MenuViewEventArgs> observer)
		{
			handler -= observer.HandleEvent;
		}
	}
}
