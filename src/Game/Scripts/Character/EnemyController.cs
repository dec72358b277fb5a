/*
 * Moves a wandering enemy. It picks a random heading every 1 to 2 seconds and turns toward the
 * player detector's direction whenever a target is spotted. Each frame it sends the heading to the
 * character's OnMovement command. At start it picks one of the first two customization entries at
 * random, instantiates its mesh and rebinds it onto the existing skeleton. It also hands its tool
 * to the tool controller with the character as detection target. Update and the detector
 * subscription share the direction fields, the countdown and the centred flag.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Craft;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Game.Scripts.Character
{
    public class EnemyController : MonoBehaviour
    {
        [SerializeField] private CharacterController character;
        private Vector2 currentDirection;
        private Vector2 targetDirection;
        /// <summary>
        /// Seconds until the next random heading; it counts down every frame.
        /// </summary>
        private float dt;
        /// <summary>
        /// Starts at the same value as dt but only counts down while the enemy is turning toward
        /// the target.
        /// </summary>
        private float timer;
        /// <summary>
        /// Set once the heading is within 5 degrees of the target direction, which stops further
        /// turning until a new sighting clears it.
        /// </summary>
        private bool isCenteredTick;

        [SerializeField] private TargetDetector playerDetector;
        [SerializeField] private ToolController toolController;
        [SerializeField] private Tool tool;
        [SerializeField] private SkinnedMeshRenderer mesh;
        [SerializeField] private List<EnemyCustomization> customs;

        private void Start()
        {
            playerDetector.OnTargetSpoted
                .Subscribe(_ =>
                {
                    targetDirection = playerDetector.Direction;
                    isCenteredTick = false;
                })
                .AddTo(this);

            ChangeDirection();
            // The target equals the current heading, so there is no turning until the detector
            // reports something.
            targetDirection = currentDirection;
            
            // The integer Random.Range excludes its maximum, so this is 0 or 1 and customs needs
            // at least two entries.
            var rnd = Random.Range(0, 2);
            SetSkin(rnd);
            toolController.Setup(tool, character.DetectionTarget);
        }

        private void SetSkin(int index)
        {
            var newMeshRenderer = Instantiate(customs[index].mesh);
            UpdateMeshRenderer(newMeshRenderer, customs[index].Material);
        }

        private void ChangeDirection()
        {
            var rnd = Random.Range(0f, 360f);
            // A unit vector at 45 degrees is passed with a random angle from 0 to 360 to Rotate.
            currentDirection = new Vector2(1f, 1f).normalized.Rotate(rnd);
            timer = dt = Random.Range(1f, 2f);
        }
        
        /// <summary>
        /// Binds the new renderer to the existing skeleton by matching bone names in the new mesh's
        /// order, copies its local transform, applies one material to every slot, then destroys the
        /// old mesh and keeps the new one.
        /// </summary>
        public void UpdateMeshRenderer(SkinnedMeshRenderer newMeshRenderer, Material mat)
        {
            var boneOrder = 0;
            // Each bone of the new mesh is replaced by the existing skeleton's bone of the same
            // name, so the new mesh deforms with the current rig. A bone with no name match
            // becomes null, because Array.Find returns null.
            newMeshRenderer.bones = newMeshRenderer.bones.Select(c =>
                {
                    boneOrder++;
                    return System.Array.Find(mesh.bones, b => b.name == c.name);
                })
                .ToArray();
            newMeshRenderer.rootBone = mesh.rootBone;
            newMeshRenderer.transform.parent = mesh.transform.parent;
            newMeshRenderer.transform.localRotation = mesh.transform.localRotation;
            newMeshRenderer.transform.localPosition = mesh.transform.localPosition;
            newMeshRenderer.transform.localScale = mesh.transform.localScale;
            // Unity's materials getter returns an array copy, so the edited array must be assigned
            // back for the change to take effect.
            Material[] materials = newMeshRenderer.materials;
            for (int z = 0; z < materials.Length; z++)
            {
                materials[z] = mat;
            }

            mesh.material = mat;
            newMeshRenderer.materials = materials;
            // The whole old GameObject is removed. From then on mesh is the new renderer, whose
            // bones already point at the skeleton, so a later call still matches by name.
            Destroy(mesh.gameObject);
            mesh = newMeshRenderer;
        }

        private void Update()
        {
            dt -= Time.deltaTime;
            if (dt < 0)
            {
                timer = dt = Random.Range(1f, 2f);
                ChangeDirection();
            }
            else
            {
                // Lerp clamps its factor to 0..1. A timer of 1.5 gives 7.5, clamped to 1, so the
                // heading jumps to the normalized target in one frame. The factor only drops below
                // 1 once timer is under 0.2.
                if (Vector2.Angle(currentDirection, targetDirection) > 5f && !isCenteredTick)
                {
                    currentDirection = Vector2.Lerp(currentDirection, targetDirection.normalized,
                        timer / 0.2f);
                    timer -= Time.deltaTime;
                }
                else
                {
                    isCenteredTick = true;
                }
            }

            // The heading is sent every frame, even when it did not change.
            character.OnMovement.Execute(currentDirection);

        }
    }
}
