/*
 * Checks the boot flow: twelve simulated seconds end loading on Title, a tap clears the loading
 * flag and overlay, and a drag reaches Chest.
 */
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void LoadingEndsOnTheTitleAndATapStartsIt()
    {
        UnityEngine.Host.Run(12);
        Assert.Equal("Title", current.name);
        Assert.True(r.okEndLoading);

        Tap();
        UnityEngine.Host.Run(2);
        Assert.False(r.okEndLoading);
        Assert.False(r.overlayQuad.enabled);

        Drag(375);
        Assert.Equal("Chest", current.name);
    }
}
