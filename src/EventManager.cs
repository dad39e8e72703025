using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events. Listeners add themselves in OnEnable and remove themselves in OnDisable, so a
/// trigger reaches only the objects that are active.
/// </summary>
public static class EventManager
{
	public enum Events
	{
		LanguageEvent,
		SetResource,
		SurrenderButtonClick,
		TryCloudSave,
		GpgsClassExpUiUpdate
	}

	private static Dictionary<Events, Action> events = new Dictionary<Events, Action>();
	/// <summary>
	/// Listeners that take the trigger's callback, such as GameServiceUI.TryCloudSave, which runs it
	/// once the cloud save has answered.
	/// </summary>
	private static Dictionary<Events, Action<Action>> callbackEvents = new Dictionary<Events, Action<Action>>();

	public static void AddListening(Events _event, Action _listener)
	{
		Action listeners;
		events.TryGetValue(_event, out listeners);
		events[_event] = listeners + _listener;
	}

	public static void AddListening(Events _event, Action<Action> _listener)
	{
		Action<Action> listeners;
		callbackEvents.TryGetValue(_event, out listeners);
		callbackEvents[_event] = listeners + _listener;
	}

	public static void RemoveListening(Events _event, Action _listener)
	{
		Action listeners;
		if (events.TryGetValue(_event, out listeners))
		{
			events[_event] = listeners - _listener;
		}
	}

	public static void RemoveListening(Events _event, Action<Action> _listener)
	{
		Action<Action> listeners;
		if (callbackEvents.TryGetValue(_event, out listeners))
		{
			callbackEvents[_event] = listeners - _listener;
		}
	}

	public static void TriggerEvent(Events _event)
	{
		Action listeners;
		if (events.TryGetValue(_event, out listeners) && listeners != null)
		{
			listeners();
		}
	}

	/// <summary>
	/// With no listener the callback never runs.
	/// </summary>
	public static void TriggerEvent(Events _event, Action _callback)
	{
		Action<Action> listeners;
		if (callbackEvents.TryGetValue(_event, out listeners) && listeners != null)
		{
			listeners(_callback);
		}
	}
}
