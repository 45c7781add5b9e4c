/*
 * Keeps a scene-wide registry of behaviours, keyed by their GUID strings, and acts as the subject
 * that broadcasts tag events to observers. Extended behaviours, triggerables and delay timers go
 * into dictionaries, where the first instance to claim a GUID keeps it and any later, different
 * claimant only causes an error log. Marked objects and cinematic players go into lists that the
 * FindAndInitialize methods rebuild from a scene scan before initializing each entry. The tag
 * lookups search only the MarkedObjects list, so they find nothing until objects have been
 * registered or scanned. Observers subscribe through Attach, get an Attach event at once, and then
 * receive each TaggedEvent raised by SendTaggedEvent.
 */
using System;
namespace TalvaTix
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Timeline;
    using PMobile.MultiTouch;
    using PMobile;

    /// <summary>
    /// a monobehaviour that can act as a subject for observers and stores all extendedbehaviours with there guid in a dictionairy based on a register and deregister method call. 
    /// </summary>
    public class BehaviorRegister : ExtendedBehavior, ISubject<TaggedEventArgs>
    {
        /// <summary>
        /// Only the enabled subset, kept apart from _registeredBehaviors. One behaviour can be in
        /// both, because each dictionary has its own register and deregister calls.
        /// </summary>
        Dictionary<string, ExtendedBehavior> _enabledBehaviors = new Dictionary<string, ExtendedBehavior>();
        Dictionary<string, ExtendedBehavior> _registeredBehaviors = new Dictionary<string, ExtendedBehavior>();
        Dictionary<string, Triggerable> _oneShotTriggers = new Dictionary<string, Triggerable>();
        Dictionary<string, DelayTimer> _delayTimers = new Dictionary<string, DelayTimer>();
        /// <summary>
        /// The public field and the MarkedObjects property return the same list, so a change
        /// through either one is seen by the other.
        /// </summary>
        public List<MarkedObject> _markedObjects = new List<MarkedObject>();
        public List<CinematicPlayer> _cinematicPlayers = new List<CinematicPlayer>();
        
        /// <summary>
        /// A multicast delegate whose invocation list holds the HandleEvent method of every
        /// attached observer. It is null while no observer is attached.
        /// </summary>
        private EventHandler<TaggedEventArgs> handler;
        public List<MarkedObject> cachedAllEvenDisabledMarkedObjects = null;


        public Dictionary<string, ExtendedBehavior> EnabledBehaviors
        {
            get { return _enabledBehaviors; }
        }

        public Dictionary<string, ExtendedBehavior> AllRegisteredBehaviors
        {
            get { return _registeredBehaviors; }
        }

        public Dictionary<string, Triggerable> OneShotTriggers
        {
            get { return _oneShotTriggers; }
        }

        public Dictionary<string, DelayTimer> DelayTimers
        {
            get { return _delayTimers; }
        }

        public List<MarkedObject> MarkedObjects
        {
            get { return _markedObjects; }
        }
        
        public List<CinematicPlayer> CinematicPlayers
        {
            get { return _cinematicPlayers; }
        }

        /// <summary>
        /// Marks the register as initialized only after the base initialization has run.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Initialized = true;
        }

        /// <summary>
        /// note: empty
        /// </summary>
        protected override void OnEnable()
        {

        }

        /// <summary>
        /// note: empty
        /// </summary>
        protected override void OnDisable()
        {
            
            
        }

        /// <summary>
        /// A null or empty GUID is skipped without a log. Registering the same instance again does
        /// nothing. If object B arrives with the GUID that object A already holds, an error is
        /// logged against B and A stays registered. The argument itself must not be null, because
        /// GUID is read from it.
        /// </summary>
        public void RegisterEnabledBehavior(ExtendedBehavior extendedBehavior)
        {
            if(string.IsNullOrEmpty(extendedBehavior.GUID))
            {
                
                return;
            }
            if (!EnabledBehaviors.ContainsKey(extendedBehavior.GUID))
            {
                
                EnabledBehaviors.Add(extendedBehavior.GUID, extendedBehavior);
                
            }
            else if(EnabledBehaviors[extendedBehavior.GUID] != extendedBehavior)
            {
               
                Debug.LogError(LogText.System("Unable to register Guid " + extendedBehavior.GUID + "already in use"), extendedBehavior);
            }
        }
        
        /// <summary>
        /// Removes whatever entry holds this GUID. The stored instance is not compared with the
        /// argument.
        /// </summary>
        public void DeregisterEnabledBehavior(ExtendedBehavior extendedBehavior)
        {
            if(string.IsNullOrEmpty(extendedBehavior.GUID))
            {
                return;
            }
            if (EnabledBehaviors.ContainsKey(extendedBehavior.GUID))
            {
                EnabledBehaviors.Remove(extendedBehavior.GUID);
            } 
        }

        /// <summary>
        /// Follows the same rules as RegisterEnabledBehavior. The error text also carries this
        /// register's name and the type of the rejected behaviour.
        /// </summary>
        public void RegisterBehavior(ExtendedBehavior extendedBehavior)
        {
            if(string.IsNullOrEmpty(extendedBehavior.GUID))
            {
                return;
            }
            if (!AllRegisteredBehaviors.ContainsKey(extendedBehavior.GUID))
            {
                AllRegisteredBehaviors.Add(extendedBehavior.GUID, extendedBehavior);
            }
            else if(AllRegisteredBehaviors[extendedBehavior.GUID] != extendedBehavior)
            {
                Debug.LogError(LogText.SystemError("Unable to register Guid " + extendedBehavior.GUID + "already in use " + name + " " + extendedBehavior.GetType().Name), extendedBehavior);
            }
        }
        
        public void DeregisterBehavior(ExtendedBehavior extendedBehavior)
        {
            if(string.IsNullOrEmpty(extendedBehavior.GUID))
            {
                return;
            }
            if (AllRegisteredBehaviors.ContainsKey(extendedBehavior.GUID))
            {
                AllRegisteredBehaviors.Remove(extendedBehavior.GUID);
            }       
        }

        /// <summary>
        /// Has no empty-GUID guard. A null GUID makes the Dictionary lookup throw an
        /// ArgumentNullException.
        /// </summary>
        public void RegisterTriggerable(Triggerable target)
        {
            if (!OneShotTriggers.ContainsKey(target.GUID))
            {
                OneShotTriggers.Add(target.GUID, target);
            }

            else if (OneShotTriggers[target.GUID]!=target)
            {
                Debug.LogError(LogText.System("Unable to register Guid " + target.GUID + "already in use"), target);
            }
        }
        
        /// <summary>
        /// Like the other deregister methods, this removes by key alone.
        /// </summary>
        public void DeregisterTriggerable(Triggerable target)
        {
            if (OneShotTriggers.ContainsKey(target.GUID))
            {
                OneShotTriggers.Remove(target.GUID);
            }   
        }
        public void RegisterDelayTimer(DelayTimer target)
        {
            if (!DelayTimers.ContainsKey(target.GUID))
            {
                DelayTimers.Add(target.GUID, target);
            }

            else if (DelayTimers[target.GUID]!=target)
            {
                Debug.LogError(LogText.System("Unable to register Guid " + target.GUID + "already in use"), target);
            }
        }
        
        public void DeregisterDelayTimer(DelayTimer target)
        {
            if (DelayTimers.ContainsKey(target.GUID))
            {
                DelayTimers.Remove(target.GUID);
            }   
        }
        
        /// <summary>
        /// Contains performs a linear scan of the list, so each registration costs time in
        /// proportion to the number of marked objects already stored.
        /// </summary>
        public void RegisterMarkedObject(MarkedObject target)
        {
            if (!MarkedObjects.Contains(target))
            {
                MarkedObjects.Add(target); 
            }
        }
        
        public void DeregisterMarkedObject(MarkedObject target)
        {
            if (MarkedObjects.Contains(target))
            {
                MarkedObjects.Remove(target);
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. In order, it clears the list, registers every
        /// MarkedObject returned by the scene scan, asks the UI manager to fetch its marked
        /// elements, and then initializes each object. An exception at any step is logged with its
        /// message only, and the objects after the failing one are not initialized.
        /// </summary>
        public void FindAndInitializeMarkedObjects()
        {
            try
            {
                MarkedObjects.Clear();
                // FindObjectsOfType returns only active objects, so marked objects on inactive
                // GameObjects are not registered here.
                var allMarkedObjects = GameObject.FindObjectsOfType<MarkedObject>();
                for (int i = 0; i < allMarkedObjects.Length; i++)
                {
                    RegisterMarkedObject(allMarkedObjects[i]); 
                }

                if (MendelTools.UIManager != null)
                {
                    MendelTools.UIManager.FetchMarkedUIElements();
                }

                // Initialization starts only after the whole list has been built.
                for (int i = 0; i < MarkedObjects.Count; i++)
                {
                    MarkedObjects[i].Initialize();
                }

            }
            catch (Exception e)
            {
                Debug.LogError(GetType().Name + LogText.SystemError(" FindAndInitializeMarkedObjects resulted in an error: " +e.Message));
            }
        }
        
        public void RegisterCinematicPlayer(CinematicPlayer target)
        {
            if (!CinematicPlayers.Contains(target))
            {
                CinematicPlayers.Add(target); 
            }
        }
        
        public void DeregisterCinematicPlayer(CinematicPlayer target)
        {
            if (CinematicPlayers.Contains(target))
            {
                CinematicPlayers.Remove(target);
            }
        }

        /// <summary>
        /// Works the same way as FindAndInitializeMarkedObjects, but has no UI step. Players that
        /// were registered earlier and are no longer found by the scan are dropped by the Clear
        /// call.
        /// </summary>
        public void FindAndInitializeCinematicPlayers()
        {
            try
            {
                CinematicPlayers.Clear();
                var playables = GameObject.FindObjectsOfType<CinematicPlayer>();
                for (int i = 0; i < playables.Length; i++)
                {
                    RegisterCinematicPlayer(playables[i]); 
                }

                for (int i = 0; i < CinematicPlayers.Count; i++)
                {
                    CinematicPlayers[i].Initialize();
                }

            }
            catch (Exception e)
            {
                Debug.LogError(GetType().Name + LogText.SystemError(" FindAndInitializeMarkedObjects resulted in an error: " +e.Message));
            }
        }

        /// <summary>
        /// One try wraps the whole loop, so if one player throws, the players after it are not
        /// reset.
        /// </summary>
        public void ResetCinematicPlayers()
        {
            try
            {
                for (int i = 0; i < CinematicPlayers.Count; i++)
                {
                    CinematicPlayers[i].ResetPlayable();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(GetType().Name + LogText.SystemError(" ResetCinematicPlayers resulted in an error: " +e.Message));
            }
        }
        
        /// <summary>
        /// Always returns an array. When nothing matches, it logs and returns an empty array rather
        /// than null.
        /// </summary>
        public GameObject[] GetAllGameObjectsMarkedWith(MarkedObjectTag tag)
        {
            var results = new List<GameObject>();
            for (int i = 0; i < MarkedObjects.Count; i++)
            {
                if (MarkedObjects[i].Tags.Contains(tag))
                {
                    var _gameObject = MarkedObjects[i].gameObject;
                    results.Add(_gameObject);
                }
            }
            if (results.Count == 0)
            {
                Debug.Log(LogText.System("No Gameobjects marked with "+ tag.name), this);
            }
            return results.ToArray();
        }
        
        /// <summary>
        /// Tagged objects that have no component of type T are skipped. The "No Gameobjects" log
        /// fires only when no object carries the tag at all, not when the tagged objects lack T.
        /// </summary>
        public T[] GetAllComponentsMarkedWith<T>(MarkedObjectTag tag) where T : Component
        {
            var allIndicators = GetAllGameObjectsMarkedWith(tag);
            var results = new List<T>();
            for (int i = 0; i < allIndicators.Length; i++)
            {
                var comp = allIndicators[i].GetComponent<T>();
                if (comp != null)
                {
                    results.Add(comp);
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Returns the first match in list order, which for scanned objects is the order of the
        /// scene scan. Returns null after logging if no object carries the tag.
        /// </summary>
        public GameObject GetFirstGameObjectsMarkedWith(MarkedObjectTag tag)
        {
            
            for (int i = 0; i < MarkedObjects.Count; i++)
            {
                if (MarkedObjects[i].Tags.Contains(tag))
                {
                    var _gameObject = MarkedObjects[i].gameObject;
                    return _gameObject;
                }
            }
            Debug.Log(LogText.System("No Gameobjects marked with "+ tag.name), this);
            return null;
        }
        
        /// <summary>
        /// The search goes on past tagged objects that lack T. For example, if the first tagged
        /// object has no T and the second has one, the component from the second object is
        /// returned.
        /// </summary>
        public T GetFirstComponentMarkedWith<T>(MarkedObjectTag tag) where T : Component
        {
            T comp = null;
            for (int i = 0; i < MarkedObjects.Count; i++)
            {
                if (MarkedObjects[i].Tags.Contains(tag))
                {
                    var _gameObject = MarkedObjects[i].gameObject;
                    comp =_gameObject.GetComponent<T>();
                    if(comp!=null) break;
                }
            }

            if (comp == null)
            {
                Debug.Log(LogText.System("No Gameobjects marked with "+ tag.name), this);
            }
            return comp;
        }
        
        /// <summary>
        /// Calls every attached observer synchronously on the calling thread. With no observers
        /// attached, it does nothing.
        /// </summary>
        public void SendTaggedEvent(UnityEngine.Object sender, MarkedObjectTag tag)
        {
            if (handler != null)
            {
                handler(sender, TaggedEventArgs.TaggedEvent(tag));
            }
        }

        /// <summary>
        /// Removing the handler before adding it keeps each observer subscribed at most once, even
        /// after repeated Attach calls. The Attach event that follows goes only to this observer,
        /// not to the others.
        /// </summary>
        public void Attach(IObserver<TaggedEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, TaggedEventArgs.Attach());
        }

        public void Detach(IObserver<TaggedEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }
        
    }

    

    /// <summary>
    /// Event arguments that tell a registration notice apart from a tag broadcast.
    /// </summary>
    public class TaggedEventArgs : EventArgs
    {
        public TaggedEventArgs()
        {
            
        }
        
        public EventType Event { get; private set; }
        public enum EventType : int { Attach, TaggedEvent }
        /// <summary>
        /// Left null for Attach events, because only TaggedEvent sets it.
        /// </summary>
        public MarkedObjectTag Tag { get; private set;  }

        public static TaggedEventArgs Attach()
        {
            var e = new TaggedEventArgs
            {
                Event = EventType.Attach
            };
            return e;
        }

        public static TaggedEventArgs TaggedEvent(MarkedObjectTag tag)
        {
            var e = new TaggedEventArgs
            {
                Event = EventType.TaggedEvent,
                Tag = tag
            };
            return e;
        }
    }
}
