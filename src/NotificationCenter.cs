/*
 * A single shared center maps each name to its observers, adding each observer once. Posting drops
 * destroyed observers, then sends a message of the same name, carrying a Notification with the
 * sender and name, to a copy of the list. The copy lets observers change the list during delivery.
 * Posting a name nobody registered does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通知中心：按名称登记观察者；发布时调用观察者的同名方法，带Notification参数或不带参数
/// </summary>
public class NotificationCenter {

	public class Notification {
		public Component sender;
		public string name;
		public Notification (Component sender, string name){
			this.sender = sender;
			this.name = name;
		}
	}

	private static NotificationCenter defaultCenter = new NotificationCenter ();
	public static NotificationCenter DefaultCenter {
		get{ return defaultCenter; }
	}

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver(Component observer, string name){
		if (!observers.ContainsKey (name)) {
			observers [name] = new List<Component> ();
		}
		if (!observers [name].Contains (observer)) {
			observers [name].Add (observer);
		}
	}

	public void PostNotification(Component sender, string name){
		if (!observers.ContainsKey (name)) {
			return;
		}
		// Observers destroyed with their scene are dropped.
		observers [name].RemoveAll (observer => observer == null);
		foreach (Component observer in observers [name].ToArray ()) {
			observer.SendMessage (name, new Notification (sender, name));
		}
	}
}
