/*
 * Shared hub of UniRx commands that systems subscribe to for level moments: load, start, end,
 * chunk and enemy activation, building completion, scene readiness and NPC destruction. Each
 * command is created when the object is constructed, so subscribers can attach before anything
 * fires.
 */
using Game.Scripts.InteractiveObjects;
using Il2CppDummyDll;
using UniRx;
using UnityEngine.SceneManagement;

namespace WordsCompilerGame.Infrastructure;

[Token(Token = "0x2000041")]
public class LevelEvents
{
	[Token(Token = "0x40000E7")]
	[FieldOffset(Offset = "0x8")]
	public ReactiveCommand OnLevelLoaded = new();

	[Token(Token = "0x40000E8")]
	[FieldOffset(Offset = "0xC")]
	public ReactiveCommand OnLevelStart = new();

	/// <summary>
	/// The bool payload comes from whoever executes the command; nothing here fixes its meaning.
	/// </summary>
	[Token(Token = "0x40000E9")]
	[FieldOffset(Offset = "0x10")]
	public ReactiveCommand<bool> OnLevelEnd = new();

	[Token(Token = "0x40000EA")]
	[FieldOffset(Offset = "0x14")]
	public ReactiveCommand OnChunkActivate = new();

	[Token(Token = "0x40000EB")]
	[FieldOffset(Offset = "0x18")]
	public ReactiveCommand OnEnemiesActivate = new();

	[Token(Token = "0x40000EC")]
	[FieldOffset(Offset = "0x1C")]
	public ReactiveCommand<Building> OnBuildingComplete = new();

	public ReactiveCommand<SceneDto> SceneReady = new();

	public ReactiveCommand OnNPCDestroy = new();

	public ReactiveCommand OnChunkComplete = new();
}

/// <summary>
/// Payload for SceneReady: the scene being loaded and an optional scene to unload, null when there
/// is none.
/// </summary>
public class SceneDto
{
	public Scene LoadingScene;

	public Scene? UnloadingScene;
}
