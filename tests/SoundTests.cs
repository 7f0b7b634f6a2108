/*
 * Checks the sound pool through SoundManager.PlaySound after PutSounds registers the clips: an
 * unknown name gives null, and a known one gives an active pooled object that is playing.
 */
using UnityEngine;
using Xunit;

public class SoundTests : MainSceneSetup
{
    [Fact]
    public void ARegisteredSoundPlaysFromItsPoolAndAnUnregisteredOnePlaysNothing()
    {
        PutSounds();
        var sounds = Singleton<SoundManager>.Instance;

        Assert.Null(sounds.PlaySound("NoSuchSound"));
        var first = sounds.PlaySound("SummonUnit");
        Assert.True(first.activeSelf);
        // The second call returns the same object as the first, and the third call returns a
        // different one, so the pool grows on that later request.
        Assert.Same(first, sounds.PlaySound("SummonUnit"));
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        var second = sounds.PlaySound("SummonUnit");
        Assert.NotSame(first, second);
        Assert.True(second.activeSelf);
    }
}
