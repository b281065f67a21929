using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Shares the channels of a processor's echo canceller among its AEC blocks (AECProxy): each
    /// block is a stream (its StreamIndex) that holds some of the master channels. Channel
    /// numbers are from 1. The meters that the processor reports per master channel are handed
    /// to the block that holds the channel.
    /// </summary>
    public class AECStreamManager : IDisposable
    {
        private readonly ESP esp;
        /// <summary>The stream holding each master channel (index 0 is channel 1), or -1.</summary>
        private readonly int[] channelOwner;

        public AECStreamManager(ESP esp, int channelCount)
        {
            this.esp = esp;
            channelOwner = Enumerable.Repeat(-1, Math.Max(0, channelCount)).ToArray();
        }

        private IEnumerable<AECProxy> Proxies()
        {
            return esp == null ? Enumerable.Empty<AECProxy>() : esp.GetSpModuleNodes().OfType<AECProxy>();
        }

        public int NumChannelsAvailable()
        {
            return channelOwner.Count(owner => owner < 0);
        }

        public bool HasStreamCapacity()
        {
            return NumChannelsAvailable() > 0;
        }

        /// <summary>The master channels of a stream, in order.</summary>
        public List<int> GetChannelsOfStreamIndex(int streamIndex)
        {
            List<int> channels = new List<int>();
            for (int i = 0; i < channelOwner.Length; i++)
            {
                if (streamIndex >= 0 && channelOwner[i] == streamIndex)
                    channels.Add(i + 1);
            }
            return channels;
        }

        public List<int> GetChannelsOfStream(AECProxy proxy)
        {
            return proxy == null ? new List<int>() : GetChannelsOfStreamIndex(proxy.StreamIndex);
        }

        /// <summary>The master channel of a stream's channel (both from 1); 0 when the stream has no such channel.</summary>
        public int MapStreamAndChannelToMaster(int streamIndex, int channel)
        {
            List<int> channels = GetChannelsOfStreamIndex(streamIndex);
            return channel >= 1 && channel <= channels.Count ? channels[channel - 1] : 0;
        }

        /// <summary>Gives the block's stream count more free master channels (the lowest free ones).</summary>
        public void AddChannels(int count, AECProxy proxy)
        {
            if (proxy == null)
                return;
            if (proxy.StreamIndex < 0)
                proxy.StreamIndex = NextStreamIndex();
            for (int i = 0; i < channelOwner.Length && count > 0; i++)
            {
                if (channelOwner[i] < 0)
                {
                    channelOwner[i] = proxy.StreamIndex;
                    count--;
                }
            }
        }

        /// <summary>Frees the block's last count master channels.</summary>
        public void RemoveChannels(int count, AECProxy proxy)
        {
            if (proxy == null || proxy.StreamIndex < 0)
                return;
            for (int i = channelOwner.Length - 1; i >= 0 && count > 0; i--)
            {
                if (channelOwner[i] == proxy.StreamIndex)
                {
                    channelOwner[i] = -1;
                    count--;
                }
            }
        }

        private int NextStreamIndex()
        {
            int next = 0;
            foreach (AECProxy proxy in Proxies())
                next = Math.Max(next, proxy.StreamIndex + 1);
            foreach (int owner in channelOwner)
                next = Math.Max(next, owner + 1);
            return next;
        }

        /// <summary>Takes the channels of the blocks already on the processor (when it is made).</summary>
        public void RegisterWithMaster()
        {
            DoPostReadInitialization();
        }

        /// <summary>After a design is read: each block gets as many master channels as it has channels, in block order.</summary>
        public void DoPostReadInitialization()
        {
            for (int i = 0; i < channelOwner.Length; i++)
                channelOwner[i] = -1;
            foreach (AECProxy proxy in Proxies())
                AddChannels(proxy.GetChannelCount(), proxy);
        }

        /// <summary>Undo of a channel count change: the block gets back its channels of before.</summary>
        public void UndoChangeChannelCount(AECProxy proxy)
        {
            SetChannelsOfStream(proxy, proxy != null ? proxy.GetChannelsOnUndo() : null);
        }

        public void RedoChangeChannelCount(AECProxy proxy)
        {
            SetChannelsOfStream(proxy, proxy != null ? proxy.GetChannelsOnRedo() : null);
        }

        private void SetChannelsOfStream(AECProxy proxy, List<int> channels)
        {
            if (proxy == null || channels == null || proxy.StreamIndex < 0)
                return;
            for (int i = 0; i < channelOwner.Length; i++)
            {
                if (channelOwner[i] == proxy.StreamIndex)
                    channelOwner[i] = -1;
            }
            foreach (int channel in channels)
            {
                if (channel >= 1 && channel <= channelOwner.Length)
                    channelOwner[channel - 1] = proxy.StreamIndex;
            }
        }

        /// <summary>Hands each block the meters of its master channels (and the reference meters).</summary>
        public void ProcessMeterBundle(double[] erlValues, double[] erleValues, double[] inputValues, double[] refValues)
        {
            foreach (AECProxy proxy in Proxies())
            {
                List<int> channels = GetChannelsOfStream(proxy);
                proxy.ProcessMeterBundle(Pick(erlValues, channels), Pick(erleValues, channels), Pick(inputValues, channels), refValues);
            }
        }

        private static double[] Pick(double[] values, List<int> channels)
        {
            return channels.Select(channel => values != null && channel - 1 < values.Length ? values[channel - 1] : 0.0).ToArray();
        }

        /// <summary>Whether a block's window is open.</summary>
        public bool AnyFormsOpen()
        {
            return Proxies().Any(proxy => proxy.NodeGui != null && proxy.NodeGui.IsVisible);
        }

        public void Dispose()
        {
            for (int i = 0; i < channelOwner.Length; i++)
                channelOwner[i] = -1;
        }
    }
}
