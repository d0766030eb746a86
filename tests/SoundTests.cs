/*
 * Checks that the options music button stops the menu music, that it stays off when the main menu
 * reopens, and that pressing it again restarts it.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void MusicOffStopsTheMenuMusicAndKeepsItOffUntilSwitchedBackOn()
    {
        Boot();
        Press("NTF_BTN_OPTIONS");
        Assert.True(clGameRefs.pSoundManager.mIsMusicPlaying(clGameDefs.cMUSIC_NAME_MENU));

        Press("NTF_MUSIC_BTN");
        // The same button toggles the music setting, so false here means music is now off.
        Assert.False(clGameRefs.pSoundManager.mGetMusicCapabilities());
        Assert.False(clGameRefs.pSoundManager.mIsMusicPlaying(clGameDefs.cMUSIC_NAME_MENU));

        // The main menu starts its music on opening: not while music is off.
        Press("NTF_BACK_BTN_PRESSED");
        Assert.Equal(clAppGlobals._MENU_INTRO, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.False(clGameRefs.pSoundManager.mIsMusicPlaying(clGameDefs.cMUSIC_NAME_MENU));

        Press("NTF_BTN_OPTIONS");
        Press("NTF_MUSIC_BTN");
        // Turning music back on restarts the menu music right away.
        Assert.True(clGameRefs.pSoundManager.mIsMusicPlaying(clGameDefs.cMUSIC_NAME_MENU));
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
