/*
 * Names damage sources; Max, at 7, follows the seven real kinds.
 */
using UnityEngine;

public enum HurtKind
{
    Gun = 0,
	HeadShot,
    GrenadeBomb,
    OilBomb,
	MGL,
    LowExplosion,
    BucketBomb,
    Max,
}
