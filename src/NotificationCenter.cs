using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Synchronous notifications by name: a post calls, at once, the method named like the
/// notification on every observer registered under that name. One center lives for the whole
/// run; observers destroyed with their scene are dropped, and the next scene's Observer registers
/// again in its Awake.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter instance;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter Instance()
	{
		if (instance == null)
		{
			instance = new NotificationCenter();
		}
		return instance;
	}

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers.Add(name, list);
		}
		list.RemoveAll(o => o == null);
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name));
	}

	public void PostNotification(Component sender, string name, object data)
	{
		PostNotification(new Notification(sender, name, data));
	}

	public void PostNotification(Notification notification)
	{
		List<Component> list;
		if (!observers.TryGetValue(notification.name, out list))
		{
			return;
		}
		list.RemoveAll(o => o == null);
		// A handler may post again or register, so the list is copied before the calls.
		foreach (Component observer in list.ToArray())
		{
			if (observer != null)
			{
				observer.SendMessage(notification.name, notification);
			}
		}
	}
}
