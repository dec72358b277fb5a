/*
 * A damageable prop that gives resources when hit with its effective tool type and fades out its
 * parts as it loses HP. GetDamage spawns resource drops and adds them to the inventory, marks a
 * share of parts hidden, and plays bounce, scale and glow tweens. Once every part is hidden, the
 * collider turns off and OnCharacterDestroy fires. Heal with a negative value runs the reverse
 * path, raising HP and re-enabling the collider once no part is hidden. Only renderers with
 * exactly two shared materials count as parts. Their second material and several global shader
 * values are written directly, so the changes reach everything that shares that material or reads
 * those globals.
 */
using System;
using System.Linq;
using DG.Tweening;
using Game.Scripts.Craft;
using UniRx;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace Game.Scripts.InteractiveObjects
{
    public class ResourcePropsElement : MonoBehaviour, IDamageable
    {
        [Inject] IInventoryController _inventoryController;
        
        /// <summary>
        /// Resource type given to each dropped ResourceElement and added to the inventory once per
        /// drop.
        /// </summary>
        [SerializeField]
        public CraftResource _resource;
        [SerializeField]
        private int numberOfResources;
        /// <summary>
        /// Current HP. Each HideParts call lowers it by one, whatever the damage; Heal raises it by
        /// the heal amount.
        /// </summary>
        [SerializeField] 
        private float HP;
        [SerializeField] 
        private GameObject view;
        [SerializeField] 
        private float cooldown;
        /// <summary>
        /// Hits from any other tool type are ignored entirely.
        /// </summary>
        [SerializeField]
        private ToolType effectiveType;
        public ToolType EffectiveType => effectiveType;
        [SerializeField]
        private ParticleSystem[] onHitEffect;
        [SerializeField]
        private ResourceElement prefab;
        
        /// <summary>
        /// HP as it was in Start; the base for the hidden-part share and for the _Power value.
        /// </summary>
        private float startHp;
        private const int StartNumberOfResources = 10;
        private readonly ReactiveCommand _onCharacterDestroy = new ReactiveCommand();
        public ReactiveCommand OnCharacterDestroy => _onCharacterDestroy;
        private readonly ReactiveCommand<float> _onDamage = new ReactiveCommand<float>();
        public ReactiveCommand<float> OnDamage => _onDamage;
        private readonly ReactiveCommand _onRestore = new ReactiveCommand();
        public ReactiveCommand OnRestore => _onRestore;
        /// <summary>
        /// One tenth of the starting HP; damage is divided by it to get the drop count.
        /// </summary>
        private float part;
        private MeshRenderer[] meshes;
        private Collider mainCollider;
        /// <summary>
        /// When set, MoveProp mirrors its vertical movement and its z movement.
        /// </summary>
        public bool isDownAnimation;
        private Vector3 defaultPos;
        [SerializeField] 
        private float scale;
        /// <summary>
        /// Set when every part is hidden and cleared when none is; it is not read in this class.
        /// </summary>
        public bool isPartsHide;
        /// <summary>
        /// Set only in OnDestroy; once set, GetDamage returns early.
        /// </summary>
        public bool isDead = false;

        private void Start()
        {
            defaultPos = transform.localPosition;
            startHp = HP;
            // Example: HP 20 gives part 2, so a 5-damage hit drops ceil(5 / 2) = 3 resources.
            part = HP / 10f;
            // Includes renderers on inactive children; the two-material filter is applied later.
            meshes = view.GetComponentsInChildren<MeshRenderer>();
            mainCollider = gameObject.GetComponent<Collider>();
        }

        public void GetDamage(float dmg, ToolType toolType, Character.CharacterController source)
        {
            // The type check comes before the isDead check; both end the call with no effect.
            if (toolType != effectiveType)
            {
                return;
            }

            if (isDead) return;

            if (onHitEffect != null && onHitEffect.Length > 0)
            {
                foreach (var e in onHitEffect)
                {
                    // Each hit effect is instantiated one unit above the prop and is not parented
                    // to it.
                    Instantiate(e, transform.position + Vector3.up, Quaternion.identity);
                }
            }
            
            // Drops are spawned before HideParts lowers HP, so the drop count uses the damage and
            // not the HP left.
            SpawnResources(dmg, source);
            HideParts(dmg);
            MoveProp();
            // Glow parameter runs 0 to 1 over 0.25s; AnimateGlow turns it into a damped wave that
            // begins and ends at 0.
            DG.Tweening.DOTween.To(() => 0f, x =>
            {
                this.AnimateGlow(x);
            }, 1f, 0.25f);
            // Both scale tweens start from the current scale, so the prop pops to 1.1 and then
            // settles back to 1 after 0.2s.
            DG.Tweening.DOTween.To(() => this.transform.localScale, delegate(UnityEngine.Vector3 x)
            {
                this.transform.localScale = x;
            }, new UnityEngine.Vector3(1.1f, 1.1f, 1.1f), 0.2f);
            DG.Tweening.DOTween.To(() => this.transform.localScale, delegate(UnityEngine.Vector3 x)
            {
                this.transform.localScale = x;
            }, UnityEngine.Vector3.one, 0.2f).SetDelay(0.2f);
        }

        /// <summary>
        /// Only a negative value restores parts, because RestoreParts subtracts it from HP.
        /// Example: Heal(-3) raises HP by 3. A value of 0 or more only logs.
        /// </summary>
        public void Heal(float value, HealType healType)
        {
            if (value < 0)
            {
                this.RestoreParts(value);
            }
            else
            {
                Debug.Log("Not damage, but heal for chair " + value.ToString());
            }
        }

        /// <summary>
        /// The prop is its own detection target.
        /// </summary>
        public IDamageable DetectionTarget => this;

        private void OnDestroy()
        {
            isDead = true;
        }

        /// <summary>
        /// Unity calls Reset in the editor; it runs one HideParts pass, with dmg 100 choosing the
        /// positive-damage material tweens.
        /// </summary>
        private void Reset()
        {
            Debug.Log("Reset");
            HideParts(100f);
        }

        private void SpawnResources(float dmg, Character.CharacterController source)
        {
            // A dmg of 0 gives no drops; any positive fraction of part rounds up to at least one.
            int num = (int)Mathf.Ceil(dmg / part);
            for (int i = 0; i < num; i++)
            {
                // The drop is parented to the hitting character, so it follows that character
                // while its tween runs.
                ResourceElement resourceElement = UnityEngine.Object.Instantiate<ResourceElement>(this.prefab, source.transform);
                resourceElement._resource = this._resource;
                // The inventory gains one item per drop the moment it spawns, before the drop's
                // tween ends.
                _inventoryController.AddItem(this._resource);
                // The prop's offset from the source is kept as (z, x), which the setter writes back
                // as (x, 0, z), so the drop starts at the prop.
                Vector3 offset = source.transform.InverseTransformPoint(transform.position);
                Vector2 vector = new Vector2(offset.z, offset.x);
                // Tweens the drop from the prop's offset to (0, -0.2), which the setter writes as
                // local (-0.2, 0.8, 0) next to the character. It runs over a random 0.3 to 0.6s,
                // so several drops arrive at different times.
                DOTween.To(() => vector, delegate(Vector2 b)
                {
                    resourceElement.transform.localPosition = new Vector3(b.y, 0f, b.x) + Vector3.up * 0.8f;
                }, new Vector2(0f, -0.2f), Random.Range(0.3f, 0.6f));
            }
        }

        /// <summary>
        /// Three chained position tweens around defaultPos. First 0.15 up over 0.15s. Then, from
        /// 0.15s, a snap back to defaultPos followed by a move to 0.75 down and 0.75 forward on z
        /// over 0.1s. From 0.25s, a one-second return to defaultPos. With isDownAnimation every
        /// offset is negated.
        /// </summary>
        private void MoveProp()
        {
            DOTween.To(() => 0f, x =>
            {
                if (this.isDownAnimation)
                {
                    this.transform.localPosition = this.defaultPos - new Vector3(0f, x, 0f);
                    return;
                }
                this.transform.localPosition = this.defaultPos + new Vector3(0f, x, 0f);
            }, 0.15f, 0.15f);
            DOTween.To(() => 0f, delegate(float x)
            {
                if (this.isDownAnimation)
                {
                    this.transform.localPosition = this.defaultPos - new Vector3(0f, -x, x);
                    return;
                }
                this.transform.localPosition = this.defaultPos + new Vector3(0f, -x, x);
            }, 0.75f, 0.1f).SetDelay(0.15f).SetEase(Ease.OutSine);
            DOTween.To(() => 0f, delegate(float x)
            {
                if (this.isDownAnimation)
                {
                    this.transform.localPosition = this.defaultPos - new Vector3(0f, -0.75f, 0.75f) * (1f - x);
                    return;
                }
                this.transform.localPosition = this.defaultPos + new Vector3(0f, -0.75f, 0.75f) * (1f - x);
            }, 1f, 1f).SetDelay(0.25f);
        }

        /// <summary>
        /// Needs at least one renderer with two shared materials, since array[0] is read below.
        /// </summary>
        private void HideParts(float dmg)
        {
            MeshRenderer[] array = (from x in this.meshes
                                   where x.sharedMaterials.Length == 2
                                   select x).ToArray<MeshRenderer>();
            // HP drops by one per call whatever dmg is, so the number of hits, not damage, decides
            // when the parts are all hidden.
            HP--;
            MarkHiddenParts(array);
            // Counts parts whose second material alpha MarkHiddenParts set to 1, the hidden ones.
            float x2 = (from x in array
                              where x.sharedMaterials[1].color.a == 1f
                              select x).Count<MeshRenderer>();
            float num = x2 / array.Length * 100f;

            // Example: with 4 parts and all 4 hidden, num is 100 and the prop is treated as
            // destroyed.
            if ((long) num == 100)
            {
                isPartsHide = true;
                OnPartsHidden(default(Unit));
            }
            
            float num2 = x2 / array.Length;
            float num3 = 0.2f;
            // _Power rises as HP falls: full HP gives 130 - 100 = 30, clamped to 0.3; half HP
            // gives 0.8; zero HP gives 1.3.
            float num4 = Mathf.Max((HP) / startHp, 0f) * 100f;
            num3 = Mathf.Clamp((float)(130f - num4) / 100f, 0.3f, 3f);
            Shader.SetGlobalFloat("_Height", num2);
            Shader.SetGlobalFloat("_Power", num3);
            Shader.SetGlobalFloat("_Weight", 0.5f);
            // Start and end are the same value, so this tween holds _Height at the hidden share
            // for 0.5s.
            DOTween.To(() => x2 / array.Length, delegate(float x)
            {
                Shader.SetGlobalFloat("_Height", x);
            }, x2 / array.Length, 0.5f);
            // Writes to the shared material of the first part only, which changes every renderer
            // using that material.
            if (dmg < 0f)
            {
                DOTween.To(() => 1f, delegate(float x)
                {
                    array[0].sharedMaterials[1].SetFloat("_IsFowardLight", x);
                }, 0.7f, 0.5f);
            }
            else
            {
                DOTween.To(() => 0.7f, delegate(float x)
                {
                    array[0].sharedMaterials[1].SetFloat("_IsFowardLight", x);
                }, 0f, 0.5f);
            }
            // A negative dmg from the restore path starts the gloss fade after 0.01s; damage
            // starts it after 0.5s. OnComplete forces it back to 0.
            float num5 = (dmg < 0f) ? 0.01f : 0.5f;
            DOTween.To(() => 0.7f, delegate(float x)
            {
                array[0].sharedMaterials[1].SetFloat("_MetallicGlossMap", x);
            }, 0f, 0.1f).SetDelay(num5).OnComplete(delegate()
            {
                array[0].sharedMaterials[1].SetFloat("_MetallicGlossMap", 0f);
            });
        }

        /// <summary>
        /// Sets the second material's alpha to 1 on the first parts, as many as the share of lost HP
        /// stands for, and to 0 on the others; all at 1 means all parts are hidden.
        /// </summary>
        private void MarkHiddenParts(MeshRenderer[] array)
        {
            // Example: startHp 10, HP 7 and 4 parts give floor(0.3 * 4) = 1 hidden part. HP at 0
            // or below hides all of them. HP above startHp gives a negative count and hides none.
            int hidden = Mathf.FloorToInt((startHp - HP) / startHp * array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                var color = array[i].sharedMaterials[1].color;
                color.a = i < hidden ? 1f : 0f;
                array[i].sharedMaterials[1].color = color;
            }
        }

        /// <summary>
        /// Sets _IsGlow on the second material of every two-material renderer to the same value.
        /// </summary>
        private void AnimateGlow(float b)
        {
            MeshRenderer[] meshR  = this.meshes;
            for (int i = 0; i < meshR.Length; i++)
            {
                MeshRenderer meshRenderer = meshR[i];
                bool flag = meshRenderer.sharedMaterials.Length == 2;
                if (flag)
                {
                    // Example: b 0 gives 0, b 0.5 gives about sin(4.07) * 0.5 ≈ -0.40, b 1 gives
                    // 0.
                    float value = Mathf.Sin(b * 8.1415f) * (1f - b);
                    meshRenderer.sharedMaterials[1].SetFloat("_IsGlow", value);
                }
            }
        }

        private void OnPartsHidden(Unit b)
        {
            // Turning off the collider keeps further hits from reaching the prop until
            // RestoreParts re-enables it.
            this.mainCollider.enabled = false;
            // Fades _IsGlow from 1 to 0 over 0.8s on every part, after which OnCharacterDestroy is
            // raised right away without waiting for the fade.
            DOTween.To(() => 1f, delegate(float x)
            {
                MeshRenderer[] array = this.meshes;
                for (int i = 0; i < array.Length; i++)
                {
                    MeshRenderer meshRenderer = array[i];
                    bool flag = meshRenderer.sharedMaterials.Length == 2;
                    if (flag)
                    {
                        meshRenderer.sharedMaterials[1].SetFloat("_IsGlow", x);
                    }
                }
            }, 0f, 0.8f);
            this._onCharacterDestroy.Execute();
        }

        private void OnPartsRestored(Unit b)
        {
            this.mainCollider.enabled = true;
        }

        /// <summary>
        /// Mirrors HideParts, but HP changes by -dmg instead of by one, and the collider is
        /// re-enabled once no part is hidden. isDead is not reset.
        /// </summary>
        private void RestoreParts(float dmg)
        {
            MeshRenderer[] array = (from x in this.meshes
                                   where x.sharedMaterials.Length == 2
                                   select x).ToArray<MeshRenderer>();
            // dmg is negative from Heal, so HP rises. Example: HP 4 and dmg -3 give HP 7.
            HP -= dmg;
            MarkHiddenParts(array);
            float x2 = (from x in array
                              where x.sharedMaterials[1].color.a == 1f
                              select x).Count<MeshRenderer>();
            float num = x2 / array.Length * 100f;

            // Only a fully restored prop, with zero hidden parts, becomes hittable again.
            if ((long) num == 0)
            {
                isPartsHide = false;
                OnPartsRestored(default(Unit));
            }
            
            float num2 = x2 / array.Length;
            float num3 = 0.2f;
            float num4 = Mathf.Max((HP) / startHp, 0f) * 100f;
            num3 = Mathf.Clamp((130f - num4) / 100f, 0.3f, 3f);
            Shader.SetGlobalFloat("_Height", num2);
            Shader.SetGlobalFloat("_Power", num3);
            Shader.SetGlobalFloat("_Weight", 0.5f);
            DOTween.To(() => x2 / array.Length, delegate(float x)
            {
                Shader.SetGlobalFloat("_Height", x);
            }, x2 / array.Length, 0.5f);
            if (dmg < 0f)
            {
                DOTween.To(() => 1f, delegate(float x)
                {
                    array[0].sharedMaterials[1].SetFloat("_IsFowardLight", x);
                }, 0.7f, 0.5f);
            }
            else
            {
                DOTween.To(() => 0.7f, delegate(float x)
                {
                    array[0].sharedMaterials[1].SetFloat("_IsFowardLight", x);
                }, 0f, 0.5f);
            }
            float num5 = (dmg < 0f) ? 0.01f : 0.5f;
            DOTween.To(() => 0.7f, delegate(float x)
            {
                array[0].sharedMaterials[1].SetFloat("_MetallicGlossMap", x);
            }, 0f, 0.1f).SetDelay(num5).OnComplete(delegate()
            {
                array[0].sharedMaterials[1].SetFloat("_MetallicGlossMap", 0f);
            });
        }

        private void NotifyRestore(Unit b)
        {
            this._onRestore.Execute();
        }
    }
}
