/*
 * Checks timed effects (an object that destroys itself, a sprite renderer removed from a kept
 * object, a fading ripple) and the two volume setters.
 */
using UnityEngine;
using Xunit;

// Effects and volume.
public class EffectTests : TestScene
{
    [Fact]
    public void EffectsGoAfterTheirLifetimeAndRipplesFade()
    {
        GameObject explosion = Make("Explosion");
        Add<SelfDestructScript>(explosion, s => s.lifetime = 0.5f);
        GameObject flash = Make("Flash");
        SpriteRenderer sprite = Add<SpriteRenderer>(flash);
        Add<SpriteDisableScript>(flash, s => { s.spriteRenderer = sprite; s.lifetime = 0.5f; });
        ParticleSystem ripple = Add<ParticleSystem>(Make("Ripple"));
        Add<RippleScript>(ripple.gameObject, r => { r.alpha = 1f; r.rate = 0.01f; });

        // At 0.4 s both 0.5 s lifetimes are still running; by 0.6 s the explosion object is gone,
        // the flash has lost only its renderer, and the ripple's alpha has dropped by 0.1.
        Host.Run(0.4f);
        Assert.True(explosion && sprite);
        float alpha = ripple.main.startColor.a;
        Host.Run(0.2f);
        Assert.True(explosion == null);
        Assert.True(flash && flash.GetComponent<SpriteRenderer>() == null);
        Assert.Equal(alpha - 0.1f, ripple.main.startColor.a, 3);
    }

    [Fact]
    public void SlidersSetOneSourceOrTheListener()
    {
        AudioSource music = Add<AudioSource>(Make("Music"));
        VolumeSliderScript slider = Add<VolumeSliderScript>(Make("Volume Slider"), v => v.audio = music);

        // setVolumeLevel changes only the given source, and setOverallVolumeLevel changes only the
        // listener.
        slider.setVolumeLevel(0.3f);
        Assert.Equal((0.3f, 1f), (music.volume, AudioListener.volume));
        slider.setOverallVolumeLevel(0.6f);
        Assert.Equal((0.3f, 0.6f), (music.volume, AudioListener.volume));
    }
}
