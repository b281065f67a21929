/*
 * Declares the calls that send control messages to BMW modules. They cover the audio input and its
 * gain, per-beam array EQ, gains, delays and mutes, speaker EQ and the backup strategy. Separate
 * calls start and end a batch message.
 */
namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// interface for sending messages to BMW modules for debug/dev/demo
    /// </summary>
    public interface IBmwMessageSender
    {
        int ModuleCount { get; set; }
        void EndBatchMessage();
        void Send_GetActiveInput();
        /// <summary>
        /// Input gain is passed as a string rather than a number.
        /// </summary>
        void Send_InputGain(BMW.InputType type, string inputGain);
        void Send_SetArrayEqBypass(int beam, int index, bool turnOn);
        void Send_SetArrayEqFrequency(int beam, int index, int frequency);
        void Send_SetArrayEqGain(int beam, int index, float gain);
        void Send_SetArrayEqQ(int beam, int index, float qValue);
        void Send_SetAudioInput(BMW.InputType type);
        void Send_SetBackupStrategyMode(BMW.BackupStrategyType backupStrategyType);
        void Send_SetBeam2Mute(int index, bool turnOn);
        void Send_SetChannelDelay(int beam, int channel, float delay);
        void Send_SetChannelGain(int beam, int index, float gain);
        /// <summary>
        /// Main delay takes a uint, while the channel delay above takes a float.
        /// </summary>
        void Send_SetMainDelay(int beam, int index, uint delay);
        void Send_SetMainGain(int beam, int index, float gain);
        void Send_SetSignalPresencePriority();
        void Send_SetSpeakerEQ(BMW.SpeakerEqType eq);
        void StartBatchMessage();
    }
}
