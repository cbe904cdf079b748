/*
 * Declares shared enums for easing, movement direction, interpolation, item drops, enemy attack
 * and seek behavior, and camera bounds. Of these, only EasingType sits in the Util namespace.
 */
using UnityEngine;

namespace Util {
	public enum EasingType {Step, Linear, Sine, Quadratic, Cubic, Quartic, Quintic};
}

public enum BasicMovementForwardVector {Right, Left, Up, Down, Player, Null};
public enum InterpolationType {Linear,Hermite};
public enum DropItems { None, Life, Mana, RandomGold, FullRandom, RandomGoldAndLife, RandomGoldAndMana, ChestSpesific};
public enum EnemyAttackState { Seek, PreAttack, Attack, PostAttack };
public enum EnemySeekDirection { Up, Down, Left, Right, Player }; // Enemy defalult seek direction
public enum EnemySeekType { Linear, Circular };

public enum CameraTransformBounds { MinBounds, MaxBounds }
