using Android.App;
using System;
using System.Collections.Generic;


namespace LorviTix
{
	public static class AndroidConstants
	{
      
		/// <summary>
		/// Holds activity types for PopActivity; only the Pop methods here take items off it.
		/// </summary>
		private static readonly Queue<Type> ActivityQueue = new Queue<Type>();

		public static Activity CurrentActivity { get; private set; }

		/// <summary>
		/// Records the current activity and adds its type to ActivityQueue.
		/// </summary>
		public static void PushActivity(Activity activity)
		{
			CurrentActivity = activity;
			ActivityQueue.Enqueue(activity.GetType());
		}

		/// <summary>
		/// Dequeue throws when the queue is empty. When one item is left it is enqueued again, so
		/// the last entry is never removed.
		/// </summary>
		public static Type PopActivity()
		{
			var activity = ActivityQueue.Dequeue();
			if (ActivityQueue.Count < 1)
			{
				ActivityQueue.Enqueue(activity);
			}
			return activity;
		}

		/// <summary>
		/// Will pop backups off the queue until it pops the specified activity off the queue
		/// </summary>
		/// <param name="activity">Activity.</param>
		public static Type PopActivityQueneTo(Type activity)
		{
			// Stops while one entry is left, so the last entry can be returned without removing
			// it.
			while (ActivityQueue.Count > 1)
			{
				var prev = PopActivity();
				if (activity.Equals(prev))
					return prev;
			}
			// Reached only when the target was not found; returns whatever entry remains.
			return PopActivity();
		}
	}
}
