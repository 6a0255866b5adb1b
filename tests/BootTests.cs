/*
 * Checks scene timing from boot: Splash is not loaded by 3.4 seconds but is by 3.6, and Home
 * follows within three more.
 */
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void LogoGoesToSplashAfterThreeAndAHalfSecondsThenHome()
    {
        Assert.Contains("[scene] Logo", Boot());
        Assert.DoesNotContain("[scene] Splash", Run("wait 3.4"));
        Assert.Contains("[scene] Splash", Run("wait 0.2"));
        Assert.Contains("[scene] Home", Run("wait 3"));
    }
}
