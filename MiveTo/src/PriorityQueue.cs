using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace MiveTo
{
    /// <summary>
    /// Thread-safe queue of work items by priority, 0 being the highest. An item is ready at
    /// once or after a delay; Dequeue takes the ready item of the highest priority, oldest first.
    /// </summary>
    public class PriorityQueue<T>
    {
        private class Entry
        {
            public T Item;
            public long ReadyAt;
        }

        private readonly List<Entry>[] queues;
        private readonly Stopwatch clock = Stopwatch.StartNew();

        public PriorityQueue(int priorityCount)
        {
            queues = new List<Entry>[priorityCount];
            for (int i = 0; i < priorityCount; i++)
                queues[i] = new List<Entry>();
        }

        public void Queue(int priority, T item)
        {
            Queue(priority, item, false, 0);
        }

        /// <summary>
        /// The item is ready after delayMs. With singleInstance, nothing is added while an item
        /// of the same type waits at any priority, ready or not.
        /// </summary>
        public void Queue(int priority, T item, bool singleInstance, int delayMs)
        {
            lock (queues)
            {
                if (singleInstance && item != null && Waits(entry => entry.Item != null && entry.Item.GetType() == item.GetType()))
                    return;
                queues[priority].Add(new Entry { Item = item, ReadyAt = clock.ElapsedMilliseconds + delayMs });
                Monitor.PulseAll(queues);
            }
        }

        /// <summary>
        /// Waits up to timeoutMs for a ready item; false when none became ready.
        /// </summary>
        public bool Dequeue(int timeoutMs, out T item, out int priority)
        {
            lock (queues)
            {
                long end = clock.ElapsedMilliseconds + timeoutMs;
                while (true)
                {
                    long now = clock.ElapsedMilliseconds;
                    long next = end;
                    for (priority = 0; priority < queues.Length; priority++)
                    {
                        foreach (Entry entry in queues[priority])
                        {
                            if (entry.ReadyAt <= now)
                            {
                                queues[priority].Remove(entry);
                                item = entry.Item;
                                return true;
                            }
                            next = Math.Min(next, entry.ReadyAt);
                        }
                    }
                    if (now >= end)
                    {
                        item = default(T);
                        priority = -1;
                        return false;
                    }
                    Monitor.Wait(queues, (int)(next - now));
                }
            }
        }

        /// <summary>
        /// The number of ready items at this priority or a higher one.
        /// </summary>
        public int HighPriorityCount(int priority)
        {
            lock (queues)
            {
                long now = clock.ElapsedMilliseconds;
                int count = 0;
                for (int i = 0; i <= priority; i++)
                    count += queues[i].FindAll(entry => entry.ReadyAt <= now).Count;
                return count;
            }
        }

        /// <summary>
        /// Makes the waiting items of this type ready now; with includeDerived, also those of
        /// types derived from it.
        /// </summary>
        public void ReQueueDelayedItems(Type type, bool includeDerived)
        {
            lock (queues)
            {
                long now = clock.ElapsedMilliseconds;
                foreach (List<Entry> queue in queues)
                {
                    foreach (Entry entry in queue)
                    {
                        if (entry.Item != null && (entry.Item.GetType() == type || includeDerived && type.IsInstanceOfType(entry.Item)))
                            entry.ReadyAt = Math.Min(entry.ReadyAt, now);
                    }
                }
                Monitor.PulseAll(queues);
            }
        }

        private bool Waits(Predicate<Entry> match)
        {
            foreach (List<Entry> queue in queues)
            {
                if (queue.Exists(match))
                    return true;
            }
            return false;
        }
    }
}
