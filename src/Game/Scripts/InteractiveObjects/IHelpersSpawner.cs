/*
 * Contract for spawning one helper unit from a resource at a transform.
 */
using Il2CppDummyDll;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects;

[Token(Token = "0x20000A3")]
public interface IHelpersSpawner
{
	[Token(Token = "0x6000371")]
	void SpawnUnit(CraftResource res, Transform spawnPoint);
}
