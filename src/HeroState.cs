/*
 * The hero's look at one moment, which shadows copy: position, scale and body sprite.
 */
using UnityEngine;

public class HeroState
{
    public Vector3 Position;
    public Vector3 Scale;
    public Sprite BodySprite;
}
