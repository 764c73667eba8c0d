/*
 * Tests the two queues directly, without the running program. PersistentMessageQueue keeps each
 * item as a numbered XML file in a folder and survives a restart. PriorityQueue hands out work by
 * priority and then by age, with delayed items and items of which only one may wait at a time.
 * xUnit makes a new class instance for every test, so each test gets its own temporary folder, and
 * Dispose deletes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace MiveTo.Tests
{
    /// <summary>The scans' queue on disk and the worker's queue of work items.</summary>
    public class QueueTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests, and parallel runs, from sharing queue files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "miveto-queue-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public void TheDiskQueueIsFirstInFirstOutAndANewInstanceGoesOnWhereTheOldStopped()
        {
            // The second argument is the maximum item count, where 0 means no limit.
            var queue = new PersistentMessageQueue<string>(dir, 0);
            foreach (string item in new[] { "a", "b", "c" }) queue.QueueObject(item);
            Assert.Equal("a", queue.GetObjectFromTopOfQueue());
            Assert.True(queue.RemoveObjectFromTopOfQueue());
            // An XML file whose name is not a queue number is ignored on restart, so Count is 2
            // and not 3.
            File.WriteAllText(Path.Combine(dir, "notes.xml"), "<string>not queued</string>");

            var restarted = new PersistentMessageQueue<string>(dir, 0);
            Assert.Equal(2, restarted.Count);
            restarted.QueueObject("d");
            // Numbering goes on from the files already on disk, so "d" is 000003 even though Count
            // was 2.
            Assert.True(File.Exists(Path.Combine(dir, "000003.xml")));
            var order = new List<string>();
            // Reads the top, then removes it, until GetObjectFromTopOfQueue returns null on an
            // empty queue.
            for (string item; (item = restarted.GetObjectFromTopOfQueue()) != null; restarted.RemoveObjectFromTopOfQueue()) order.Add(item);
            Assert.Equal(new[] { "b", "c", "d" }, order);
            Assert.False(restarted.RemoveObjectFromTopOfQueue());
        }

        [Fact]
        public void AFullDiskQueueTakesNoMoreAndAMaxOfZeroMeansNoLimit()
        {
            var queue = new PersistentMessageQueue<string>(Path.Combine(dir, "max2"), 2);
            queue.QueueObject("a");
            queue.QueueObject("b");
            Assert.False(queue.CanQueue);
            // A full queue throws instead of growing, and its count stays at the maximum. Removing
            // one item makes room again.
            Assert.Throws<ScannerServiceException>(() => queue.QueueObject("c"));
            Assert.Equal(2, queue.Count);
            queue.RemoveObjectFromTopOfQueue();
            Assert.True(queue.CanQueue);
            var unlimited = new PersistentMessageQueue<string>(Path.Combine(dir, "max0"), 0);
            for (int i = 0; i < 5; i++) unlimited.QueueObject("x");
            Assert.True(unlimited.CanQueue);
            Assert.Equal(5, unlimited.Count);
        }

        [Fact]
        public void TheTopOfTheDiskQueueMovesToTheBadFolderAndTheNextComesUp()
        {
            var queue = new PersistentMessageQueue<string>(dir, 0);
            queue.QueueObject("refused");
            queue.QueueObject("next");
            // The top item's file moves into the "bad" subfolder with its content, and only "next"
            // stays in the queue.
            Assert.True(queue.MoveFromTopOfQueueToBad());
            Assert.Contains("refused", File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "bad")).Single()));
            Assert.Single(Directory.GetFiles(dir, "*.xml"));
            Assert.Equal(1, queue.Count);
            Assert.Equal("next", queue.GetObjectFromTopOfQueue());
            queue.RemoveObjectFromTopOfQueue();
            // Moving from an empty queue returns false.
            Assert.False(queue.MoveFromTopOfQueueToBad());
        }

        [Fact]
        public void WorkComesByPriorityThenOldestFirst()
        {
            // The argument is the number of priority levels, here 0 to 2. Priority 0 comes out
            // first, and items of equal priority come out in order of queuing.
            var queue = new PriorityQueue<string>(3);
            queue.Queue(2, "c1");
            queue.Queue(0, "a");
            queue.Queue(2, "c2");
            queue.Queue(1, "b");
            var order = new List<string>();
            string item;
            int priority;
            while (queue.Dequeue(0, out item, out priority)) order.Add(priority + item);
            Assert.Equal(new[] { "0a", "1b", "2c1", "2c2" }, order);
        }

        [Fact]
        public void DelayedWorkWaitsItsTimeAndDequeueWaitsAtMostItsTimeout()
        {
            var queue = new PriorityQueue<string>(2);
            Stopwatch clock = Stopwatch.StartNew();
            // The fourth argument delays the item by that many milliseconds, here 1000.
            queue.Queue(0, "later", false, 1000);
            queue.Queue(1, "now");
            string item;
            int priority;
            Assert.True(queue.Dequeue(0, out item, out priority));
            Assert.Equal("now", item);
            // A delayed item is not ready after 100 ms, and the failed Dequeue reports priority
            // -1.
            Assert.False(queue.Dequeue(100, out item, out priority));
            Assert.Equal(-1, priority);
            Assert.True(queue.Dequeue(5000, out item, out priority));
            Assert.Equal("later", item);
            // The lower bound allows 10 ms of timer slack. The upper bound shows Dequeue returned
            // when the item became ready, long before its 5000 ms timeout.
            Assert.InRange(clock.ElapsedMilliseconds, 990, 4000);

            // A waiting Dequeue takes work queued from another thread when it comes.
            clock.Restart();
            // Queued from a pool thread 200 ms later, while the test thread is already blocked in
            // Dequeue.
            ThreadPool.QueueUserWorkItem(state => { Thread.Sleep(200); queue.Queue(1, "pushed"); });
            Assert.True(queue.Dequeue(5000, out item, out priority));
            Assert.Equal("pushed", item);
            Assert.InRange(clock.ElapsedMilliseconds, 190, 4000);
        }

        [Fact]
        public void SingleInstanceWorkIsNotQueuedTwiceAndRequeueMakesDelayedWorkOfItsTypeReady()
        {
            var queue = new PriorityQueue<object>(2);
            object item;
            int priority;
            queue.Queue(1, "poll", true, 60000);
            // Single-instance "second poll" is dropped while "poll", a string, is already waiting.
            // After the requeue only "poll" comes out.
            queue.Queue(0, "second poll", true, 0);
            queue.Queue(0, 42, true, 60000);
            Assert.False(queue.Dequeue(0, out item, out priority));
            // With false the type must match exactly: object frees neither the string nor the int,
            // while string then frees "poll".
            queue.ReQueueDelayedItems(typeof(object), false);
            Assert.False(queue.Dequeue(0, out item, out priority));
            queue.ReQueueDelayedItems(typeof(string), false);
            Assert.True(queue.Dequeue(0, out item, out priority));
            Assert.Equal("poll", item);
            Assert.False(queue.Dequeue(0, out item, out priority));
            // Accepted now, because the earlier string item has been taken off.
            queue.Queue(0, "third poll", true, 0);
            // With true the int queued under single instance is freed by typeof(object). It comes
            // out before "third poll", both at priority 0, because it was queued earlier.
            queue.ReQueueDelayedItems(typeof(object), true);
            Assert.True(queue.Dequeue(0, out item, out priority));
            Assert.Equal(42, item);
            Assert.True(queue.Dequeue(0, out item, out priority));
            Assert.Equal("third poll", item);
        }

        [Fact]
        public void HighPriorityCountCountsReadyWorkAtThatPriorityOrHigher()
        {
            var queue = new PriorityQueue<string>(3);
            queue.Queue(0, "a");
            queue.Queue(1, "waits", false, 60000);
            queue.Queue(2, "c");
            queue.Queue(2, "d");
            // Counts ready items at the given priority or lower numbers. At 0 only "a", at 1 still
            // 1 because "waits" is delayed, and at 2 "a", "c" and "d".
            Assert.Equal(new[] { 1, 1, 3 }, new[] { 0, 1, 2 }.Select(queue.HighPriorityCount).ToArray());
        }
    }
}
