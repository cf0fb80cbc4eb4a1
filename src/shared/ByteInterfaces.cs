/*
 * Declares what the models read from a definition: KSQ channel counts, names and values, beacon
 * channels and speed choices, and the servo sequencer's counts and pulse limits.
 */
namespace LMControlV3.shared
{
    public interface KSQInfo
    {
        int count();
        byte outMap();
        string[] currentNames();
        byte[] currentValues();
        bool channelHasKSQ(int channel);
    }

    public interface BeaconInfo
    {
        int count();
        int[] beaconChannels();
        byte[] speedValues();
        string[] speedNames();
    }

    public interface SQ_Definition
    {
        int servoCount();

        int maxSequences();
        int maxCommandsPerSequence();

        int minRX();
        int maxRX();

        int minServoPulse();
        int maxServoPulse();

    }
}
