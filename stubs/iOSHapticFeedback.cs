// Stand-in for the iOSHapticFeedback plug-in: no device, so Trigger does nothing.
public class iOSHapticFeedback
{
    public enum iOSFeedbackType { ImpactLight }

    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType feedbackType) { }
}
