/*
 * Checks two rules the screens rely on, each test starting a returning player's game first: the
 * weapon attack formula, traced at its band edges, and UIManager's routine that spreads a number
 * over digit images.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Rules the screens rest on: weapon level bands, number images.</summary>
public class RulesTests
{
    [Fact]
    public void WeaponAttackAddsEachBandBonusFromLevelSixElevenAndSixteen()
    {
        Play.StartReturning();
        HatData w = Loading.weapon[0];
        int Attack(int level) => WeaponData.CalculateWeaponsAttribute(w, level).attack;
        // Attack at level L is attack + addattack × L, plus c2 from level 6, c3 from 11 and c4
        // from 16. Level 5 gets no band bonus; level 11 gets c2 and c3.
        Assert.Equal(w.attack + w.addattack * 5, Attack(5));
        Assert.Equal(w.attack + w.addattack * 6 + w.c2, Attack(6));
        Assert.Equal(w.attack + w.addattack * 11 + w.c2 + w.c3, Attack(11));
        Assert.Equal(w.attack + w.addattack * 16 + w.c2 + w.c3 + w.c4, Attack(16));
        Loading.SaveLevel(w.name, 7);
        // The one-argument overload reads the saved level, so after saving 7 it must equal
        // Attack(7).
        Assert.Equal(Attack(7), WeaponData.CalculateWeaponsAttribute(w).attack);
    }

    [Fact]
    public void NumberImagesShowDigitsFromTheRightAndHideLeadingZeros()
    {
        Play.StartReturning();
        Image[] images = new Image[4];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = new GameObject("digit" + i).AddComponent<Image>();
        }
        // 42 in four images fills from the right: images 2 and 3 show "4" and "2", and image 1 is
        // hidden as a leading zero.
        UIManager.Self.SetImageNumber(42, images, UIManager.NumSpriteEnum.Yellow, false, false);
        Assert.False(images[1].gameObject.activeSelf);
        Assert.Equal(new[] { "4", "2" }, new[] { images[2].sprite.name, images[3].sprite.name });
        // 12345 has more digits than there are images; with the last flag true, image 0 is
        // expected to show "2" and stay active.
        UIManager.Self.SetImageNumber(12345, images, UIManager.NumSpriteEnum.Red, false, true);
        Assert.Equal("2", images[0].sprite.name);
        Assert.True(images[0].gameObject.activeSelf);
    }
}
