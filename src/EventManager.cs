using UnityEngine.Events;
using System.Collections.Generic;

public class EventManager
{
    #region Constant Variables
    //public constants
    public const string CHARACTER_SCROLLED          = "CHARACTER_SCROLLED";     //Character is scrolled.
    public const string SPIN_START                  = "SPIN_START";             //Slot machine spin starts.
    public const string SPIN_END                    = "SPIN_END";               //Slot machine spin ends.
    public const string COIN_REWARDED               = "COIN_REWARDED";          //Rewarded Ads coin button is clicked.
    public const string REQUEST_TAP_TUTOR           = "REQUEST_TAP_TUTOR";      //Request tap tutor callback from DataManager to SlotMachine
    public const string SUCCESS_TAP_TUTOR           = "SUCCESS_TAP_TUTOR";      //Success tap tutor callback from SlotMachine to DataManager
    public const string NEW_CHARACTER_UNLOCKED      = "NEW_CHARACTER_UNLOCKED"; //New character is unlocked.
    public const string CHARACTER_SELECTED          = "CHARACTER_SELECTED";     //Character is selected to avatar(pet)
    public const string GAME_START                  = "GAME_START";             //Triggered when game is started ( after client method attach )
    public const string CHARACTER_SPINED            = "CHARACTER_SPINED";       //When spin is finished.
    public const string LANGUAGE_CHANGED            = "LANGUAGE_CHANGED";       //When language is changed
    public const string COIN_BOUGHT                 = "COIN_BOUGHT";            //When player bought coins with In-App-Payments ( IAP )
    public const string PURCHASE_START              = "PURCHASE_START";
    public const string PURCHASE_FINISH             = "PURCHASE_FINISH";
    public const string AD_AUDIO_START = "AD_AUDIO_START";
    public const string AD_AUDIO_FINISH = "AD_AUDIO_FINISH";
    public const string ON_NATIVE_MESSAGE = "ON_NATIVE_MESSAGE";
    #endregion

    private static bool _initialized = false;
    /// <summary>
    /// EventManager uses the Observer pattern to allow communication between scripts
    ///  without needing to directly pass references to each script.
    /// You can listen to various events by subscribing to them.
    /// To provide some arguments to a particular event (like details of a player being hurt)
    ///  you should use an EventParam subclass to precisely fit your needs.
    /// </summary>
    #region Delegates

    private static Dictionary<string, ParameterizedEvent> eventDictionary = null;

    /// <summary>
    /// Call to intialize the event from scripts where it will be called.
    /// </summary>
    public static void Initialize()
    {
        // The guard keeps a second call from replacing the dictionary and dropping every existing
        // subscription.
        if (!_initialized)
        {
            _initialized = true;
            // Keys use the default case-sensitive ordinal comparer, so a name must match its
            // constant exactly.
            eventDictionary = new Dictionary<string, ParameterizedEvent>();
        }
    }

    /// <summary>
    /// Use this function to "start listening" to particalar event.
    /// </summary>
    /// <param name="eventName">Name of the Event</param>
    /// <param name="listener">The function that will be called when Event occurs</param>
    public static void StartListening(string eventName, UnityAction<EventParams> listener)
    {
        // Requires Initialize first; before it the dictionary is null and this call throws. The
        // first listener for a name creates its event.
        ParameterizedEvent thisEvent = null;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new ParameterizedEvent();
            thisEvent.AddListener(listener);
            eventDictionary.Add(eventName, thisEvent);
        }
    }

    /// <summary>
    /// Use this function to "stop listening" to particalar event.
    /// </summary>
    /// <param name="eventName">Name of the Event</param>
    /// <param name="listener">The function that will be stopped calling when Event occurs</param>
    public static void StopListening(string eventName, UnityAction<EventParams> listener)
    {
        // Unlike subscribing or firing, stopping before Initialize is allowed and simply does
        // nothing.
        if (!_initialized)
            return;

        ParameterizedEvent thisEvent = null;
        // An unknown name is ignored. The event stays in the dictionary even after its last
        // listener is removed.
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Use this function to fire an event. This should be called in class when event occur.
    /// </summary>
    /// <param name="eventName">Name of the Event.</param>
    /// <param name="param">Custom parameter EventParams which extends EventParam</param>
    public static void TriggerEvent(string eventName, EventParams param)
    {
        // Also requires Initialize. Firing a name nobody has subscribed to does nothing; listeners
        // run synchronously before this returns.
        ParameterizedEvent thisEvent = null;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke(param);
        }
    }
    #endregion

    #region Event Structures
    /// <summary>
    /// Derive from this class to add any parameters you require.
    /// </summary>
    public class EventParams
    {
    }

    /// <summary>
    /// Listeners receive EventParams and must cast to this type to read message.
    /// </summary>
    public class NativeMessageEventParams : EventParams
    {
        public string message;
        public NativeMessageEventParams(string m)
        {
            message = m;
        }
    }

    #endregion
    /// <summary>
    /// One instance per event name holds all of that name's listeners.
    /// </summary>
    public class ParameterizedEvent : UnityEvent<EventParams> { }
}
