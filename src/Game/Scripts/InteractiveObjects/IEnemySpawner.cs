/*
 * Contract for enemy spawning: Spawn places a number of enemies described by CharacterData inside
 * a collider's bounds, and OnEnemyDead reports each death.
 */
using Il2CppDummyDll;
using UnityEngine;
using UniRx;
using Game.Scripts.Character;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x20000AF")]
public interface IEnemySpawner
{
	[Token(Token = "0x17000073")]
	ReactiveCommand OnEnemyDead
	{
		[Token(Token = "0x60003A6")]
		get;
	}

	[Token(Token = "0x60003A7")]
	void Spawn(Collider bounds, int number, CharacterData data);
}
