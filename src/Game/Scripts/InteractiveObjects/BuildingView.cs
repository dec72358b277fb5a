using System.Linq;
using DG.Tweening;
using Game.Configs;
using Game.Infrastructure;
using Game.Scripts.Craft;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Start looks up this component via GetComponent, so the building cannot exist
	/// without it.
	/// </summary>
	[RequireComponent(typeof(BuildingStateDataController))]
	public class BuildingView : MonoBehaviour
	{
		public UnityEvent onComplete;
		
		[Inject] protected CameraController _cameraController;
		[Inject] private IInventoryController _inventoryController;
		[Inject] private IPlayerDataController data;
		[Inject] private IEnemySpawner _enemySpawner;
		[Inject] private InventoryConfig _inventoryConfig;
		[SerializeField] public ToolTuple price;
		
		[SerializeField] public int goldPrice;
		[SerializeField] private TextMeshProUGUI priceText;
		[SerializeField] private TextMeshProUGUI foldPriceText;
		[SerializeField] private Image icon;
		
		[SerializeField] private GameObject building;
		bool isDone = false;

		[SerializeField] protected bool isCameraTarget;
		
		[SerializeField] private Transform observeTarget;
		[SerializeField] private ParticleSystem onBuildParticleSystem;
		
		/// <summary>
		/// Registers the building first, then refreshes the view so a
		/// saved state can finish it at load.
		/// </summary>
		public virtual void Start()
		{
			  GetComponent<BuildingStateDataController>().Register(); // регистрация в менеджере зданий
		     
			  UpdateView(); // обновление партиклов и коллизии
		}
		/// <summary>
		/// Pays in premium currency when enough is held, which finishes the building at once;
		/// otherwise it falls back to removing the resource price from the inventory.
		/// </summary>
		public void TryAddResource()
		{
			if (data.TryIncrementMoney(goldPrice)) 
			{ 
				CompleteBuilding(true); // достроить здание
			}
			else
			{ 
				if (_inventoryController.TryToRemoveItem(PriceResource())) CompleteBuilding(true);
			}
		} 
		/// <summary>
		/// Обновление вьюхи
		/// </summary>
		public void UpdateView()
		{
			if (isCameraTarget)
				_cameraController.OnCameraObserve.Execute(observeTarget.transform);
			
			// Shows the price next to the amount held, e.g. "10/4" means 10 needed and 4 in the
			// inventory.
			priceText.text =  price.number + "/" + _inventoryController.Items.Where(x => x.Key.name == price.resource.name).Sum(x => x.Value); // установка цены
			var a = GetComponent<BuildingStateDataController>().State;
			// A state of 90 or more counts as built and finishes without the immediate flag; from
			// 41 to 89 the particle is hidden, and at 40 or below nothing changes.
			if (a >= 90)
			{
				Debug.Log("STATE     " + a);
				onBuildParticleSystem.gameObject.SetActive(true); // подготовка партикла
				var collider = GetComponent<BoxCollider>();
				if (collider != null)
				{
					collider.enabled = true; // активация коллизии
				} 
				CompleteBuilding(false); // достроить
			}
			else if (a > 40)
			{
				onBuildParticleSystem.gameObject.SetActive(false); // подготовка партикля
			}	
		}
		/// <summary>
		/// Достроить
		/// </summary>
		/// <param name="isImidiatly"></param>
		public virtual void CompleteBuilding(bool isImidiatly)
		{
			// The flag keeps onComplete and the completion report to one call, since both the
			// purchase and every view refresh can reach here.
			if (isDone) return; // достроить однократно
				isDone = true;
			
			onComplete.Invoke(); // активация объекта
			GetComponent<BuildingStateDataController>().BuildingComplete();
		
		}

		/// <summary>
		/// A selected building is the camera's target; an idle one is not.
		/// </summary>
		public void Selected()
		{
			isCameraTarget = true;
			UpdateView();
		}

		public void Idle()
		{
			isCameraTarget = false;
		}

		/// <summary>
		/// The price as a stack the inventory can take: the price resource's name with the price number.
		/// </summary>
		private CraftResource PriceResource()
		{
			var cost = ScriptableObject.CreateInstance<CraftResource>();
			cost.name = price.resource.name;
			cost.Amount = price.number;
			return cost;
		}
		
	}
}
