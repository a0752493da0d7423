/*
 * Serializable hero entry of the config: id, price, shop picture and animator controller.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroData
{
    public int HeroId;
    public long Price;
    public Sprite Image;
    public RuntimeAnimatorController AnimatorController;
}
