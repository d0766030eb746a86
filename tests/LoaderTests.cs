/*
 * Boots the host's boot scene for one second and checks the state it leaves. The main menu
 * (sub-menu index 0) is showing, every manager reference in clGameRefs is set, the menu music
 * plays, and the profile data files exist.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoaderTests : GameTest
{
    [Fact]
    public void TheLoaderBootsToTheMainMenuWithEveryManagerSetAndTheDataCreated()
    {
        Boot();

        Assert.Equal(0, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.NotNull(Object.FindObjectOfType<clSubMain>());
        Assert.NotNull(clGameRefs.pLoader);
        Assert.NotNull(clGameRefs.pProfileManager);
        Assert.NotNull(clGameRefs.pShop);
        Assert.NotNull(clGameRefs.pSoundManager);
        Assert.NotNull(clGameRefs.pAdManager);
        Assert.NotNull(clGameRefs.pIAPManager);
        Assert.NotNull(clGameRefs.pNewsManager);
        Assert.NotNull(clGameRefs.pGameManager);
        Assert.NotNull(clGameRefs.pMainCamera.pScript);
        Assert.NotNull(clGameRefs.pMenuCamera.pScript);
        Assert.True(clGameRefs.pSoundManager.mIsMusicPlaying(clGameDefs.cMUSIC_NAME_MENU));
        // The data folder is new and empty for each test, so these two files can only have been
        // written by the boot itself.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "pm.dat")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ms.dat")));
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
