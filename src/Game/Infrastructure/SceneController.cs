/*
 * Loads each level scene additively next to a core scene, the first entry of
 * SceneConfig.SceneNames, which Initialize starts once before the saved level. Every level load
 * stays inactive until the core load has completed. When a level finishes loading, it becomes the
 * active scene, the real level number grows by one, its name is remembered and analytics is told.
 * Restart and NextLevel wait a frame, unload the remembered scene and load the stored level. Newly
 * loaded Level scenes are announced through LevelEvents.SceneReady together with the scene they
 * replace.
 */
using Game.Configs;
using Game.Scripts;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using WordsCompilerGame.Infrastructure;
using Zenject;

namespace Game.Infrastructure
{
    public class SceneController : ISceneController, IInitializable
    {
        [Inject] private LevelEvents _levelEvents;
        [Inject] private SceneConfig _config;
        [Inject] private IPlayerDataController _dataController;
        [Inject] private IAnalyticks _analyticks;

        private string _currentSceneName;
        /// <summary>
        /// Set by Initialize; every LoadLevel hooks the core operation's completion, so Initialize
        /// has to run before any level is loaded.
        /// </summary>
        private AsyncOperation _coreScene;

        private void LoadLevel(int level)
        {
            level = RealLevelToSceneIndex(level);
            var operation = SceneManager.LoadSceneAsync(level, LoadSceneMode.Additive);
            // Keeps the level from activating until the core scene's load has completed.
            operation.allowSceneActivation = false;
            _coreScene.completed += _ => operation.allowSceneActivation = true;
            operation.completed += (_) =>
            {
                // Making the level the active scene matters: the data controller's NextLevel reads
                // the active scene's build index to pick the next level.
                SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(level));
                _dataController.IncrementRealLevelNumber();
                _currentSceneName = SceneManager.GetActiveScene().name;
                _coreScene.allowSceneActivation = true;
                _analyticks.LevelStart();
            };
        }

        public void Initialize()
        {
            _coreScene = SceneManager.LoadSceneAsync(_config.SceneNames[0], LoadSceneMode.Additive);
            int level = _dataController.Level;
            LoadLevel(level);
            // OnSceneLoaded is hooked one frame after Initialize, so scene loads reported before
            // then are not announced.
            Observable.NextFrame().Subscribe(_ => { SceneManager.sceneLoaded += OnSceneLoaded;});
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("Scene loaded");
            if (scene.isLoaded && scene.name.StartsWith("Level"))
            {
                Debug.Log($"New scene {_currentSceneName}");

                // When no scene by the remembered name is loaded, the event carries no scene to
                // unload.
                if (SceneManager.GetSceneByName(_currentSceneName).IsValid())
                {
                    _levelEvents.SceneReady.Execute(new SceneDto
                        {LoadingScene = scene, UnloadingScene = SceneManager.GetSceneByName(_currentSceneName)});
                }
                else
                {
                    _levelEvents.SceneReady.Execute(new SceneDto
                        {LoadingScene = scene, UnloadingScene = null});
                }
            }
        }

        /// <summary>
        /// With 6 scenes in the build, realLevel 5 stays 5 and realLevel 6 gives (4 % 4) + 2 = 2;
        /// values below 2 are not brought into range, so 1 gives 1.
        /// </summary>
        private int RealLevelToSceneIndex(int realLevel)
        {
            // Level scenes follow the boot and core scenes (0 and 1); past the last one they go round from the first.
            return (realLevel - 2) % (SceneManager.sceneCountInBuildSettings - 2) + 2;
        }

        public void Restart()
        {
            // The unload and the reload run on successive frames; the stored level is unchanged,
            // so the same level comes back and the real level number still grows by one.
            Observable.NextFrame().Subscribe(_ =>
            {
                SceneManager.UnloadSceneAsync(_currentSceneName, UnloadSceneOptions.UnloadAllEmbeddedSceneObjects);
                Observable.NextFrame().Subscribe(__ => LoadLevel(_dataController.Level));
            });
        }


        private void UnloadScene()
        {
            SceneManager.UnloadSceneAsync(_currentSceneName, UnloadSceneOptions.UnloadAllEmbeddedSceneObjects);
        }

        public void NextLevel()
        {
            Observable.NextFrame().Subscribe(_ =>
            {
                // The next level is saved before the current one unloads; LoadLevel loads it
                // and increments the real level number.
                _dataController.NextLevel();         
                UnloadScene();
                LoadLevel(_dataController.Level);
            });
        }
    }
}
