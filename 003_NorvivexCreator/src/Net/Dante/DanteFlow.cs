/*
 * Keeps a fixed-size table of slots that map positions in a Dante flow to channel indices, plus a
 * helper that runs an action repeatedly on a background task until it is cancelled. A DanteFlow
 * allocates its slots once, through InitializeChannels in the constructor. Each slot is an
 * IntHolder whose Value 0 means empty, so the add, find and remove methods all treat 0 as free and
 * change the holders in place.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Norvivex.Creator.Net.Dante
{
    internal static class Repeat
    {
        /// <summary>
        /// Waits first and then acts, so the action first runs one full interval after the start.
        /// If the action throws, the task faults and the loop stops. If the token is already
        /// cancelled, StartNew never runs the body.
        /// </summary>
        public static Task Interval(TimeSpan pollInterval, Action action, System.Threading.CancellationToken token)
        {
            // We don't use Observable.Interval:
            // If we block, the values start bunching up behind each other.
            return Task.Factory.StartNew(
                () =>
                {
                    for (; ; )
                    {
                        if (token.WaitCancellationRequested(pollInterval))
                            break;
                        action();
                    }
                }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }

    internal static class CancellationTokenExtensions
    {
        /// <summary>
        /// WaitOne returns true once cancellation is signalled, or false when the timeout runs out
        /// first.
        /// </summary>
        public static bool WaitCancellationRequested(this System.Threading.CancellationToken token, TimeSpan timeout)
        {
            return token.WaitHandle.WaitOne(timeout);
        }
    }

    /// <summary>
    /// A reference wrapper, so that a slot found by FirstOrDefault can be updated in place.
    /// </summary>
    public class IntHolder
    {
        public int Value { get; set; }
    }
    
    public class DanteFlow
    {
        public DanteFlow(bool multicast, int id, int numSlots, string flowName)
        {
            IsMulticast = multicast;
            Id = id;
            NumberOfSlots = numSlots;
            this.Name = flowName;

            InitializeChannels();
        }

        /// <summary>
        /// Zero slots give a zero-length array, so FlowIsEmpty and FlowIsFull are both true.
        /// </summary>
        public DanteFlow()
            : this(false, -1, 0, string.Empty)
        {
        }

        /// <summary>
        /// The name is always "multicast" plus the id, for example "multicast3", even when
        /// multicast is false.
        /// </summary>
        public DanteFlow(bool multicast, int id, int numSlots)
            : this(multicast, id, numSlots, "multicast" + id)
        {
        }

        public int Id { get; private set; }
        public bool IsMulticast { get; private set; }
        public string Name { get; set; }
        public int NumberOfSlots { get; private set; }

        private IntHolder[] channels;
        /// <summary>
        /// Fills the lowest empty slot. Adding channel 0 returns true but leaves the slot reading
        /// as empty.
        /// </summary>
        public bool AddChannel(int channelIndex)
        {
            if (!FlowIsFull())
            {
                var next = this.channels.FirstOrDefault(c => c.Value == 0);
                if (next != null)
                {
                    next.Value = channelIndex;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Overwrites whatever the slot holds, with no duplicate check.
        /// </summary>
        public bool AddChannelToSlot(int channelIndex, int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= this.NumberOfSlots)
            {
                return false;
            }

            this.channels[slotIndex].Value = channelIndex;
            return true;
        }

        public int ChannelAtIndex(int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= this.NumberOfSlots || this.channels == null)
            {
                return -1;
            }

            return this.channels[slotIndex].Value;
        }

        /// <summary>
        /// Returns the first matching slot, so passing 0 finds the first empty slot.
        /// </summary>
        public int SlotWithChannel(int channelIndex)
        {
            for (var i = 0; i < this.channels.Length; i++)
            {
                if (this.channels[i].Value == channelIndex)
                {
                    return i;
                }
            }

            return -1;
        }

        public int FirstOpenSlot()
        {
            if(!FlowIsFull())
            {
                for (var i = 0; i < this.channels.Length; i++)
                {
                    if (this.channels[i].Value == 0)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        public bool FlowIsEmpty()
        {
            if (this.channels == null)
            {
                return true;
            }

            var isEmpty = this.channels.All(t => t.Value == 0);
            return isEmpty;
        }

        public bool FlowIsFull()
        {
            if (this.channels == null)
            {
                return true;
            }

            var isFull = this.channels.All(t => t.Value != 0);
            return isFull;
        }

        /// <summary>
        /// Calling this again replaces every holder and clears all slots.
        /// </summary>
        public void InitializeChannels()
        {
            this.channels = new IntHolder[NumberOfSlots];

            for (var i = 0; i < this.channels.Length; i++)
            {
                this.channels[i] = new IntHolder() { Value = 0 };
            }
        }

        /// <summary>
        /// Clears only the first slot that holds this channel.
        /// </summary>
        public bool RemoveChannelWithIndex(int channelIndex)
        {
            if (null == this.channels)
            {
                return false;
            }

            var target = this.channels.FirstOrDefault(c => c.Value == channelIndex);
            if (target == null)
            {
                return false;
            }

            target.Value = 0;
            return true;
        }
    }
}
