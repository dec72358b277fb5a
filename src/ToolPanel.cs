/*
 * Builds one button for each tool type that the injected inventory holds any tool of. Each button
 * shows, and selects on click, the highest-damage ready tool of that type. UpdateToolButtons
 * destroys the old buttons and then goes through every ToolType value. CreateToolButton
 * instantiates the prefab, stores it in btns under its type and styles it. The button for the
 * current tool is disabled and white, and the others stay clickable with a warm tint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts;
using Game.Scripts.Craft;

using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

using Zenject;

public class ToolPanel : MonoBehaviour
{
    [Inject] private IInventoryController _inventoryController;

    [SerializeField] private Button btnPrefab;

    /// <summary>
    /// Read from the enum once per instance, not on every rebuild.
    /// </summary>
    private readonly ToolType[] _types = (ToolType[]) Enum.GetValues(typeof(ToolType));

    private Dictionary<ToolType, Button> btns;

    public void UpdateToolButtons()
    {
        ClearPanel();

        // Created on the first rebuild, and until then ClearPanel returns early.
        if (btns == null)
            btns = new Dictionary<ToolType, Button>();

        foreach (var toolType in _types)
            CreateToolButton(toolType);
    }

    /// <summary>
    /// Picks the ready tool with the highest damage; First throws if no tool of this type is
    /// ready.
    /// </summary>
    private Tool BestTool(ToolType toolType)
    {
        return _inventoryController.AvailableTools
            .Where(x => x.toolType == toolType)
            .OrderByDescending(tool => tool.damage)
            .First(tool => _inventoryController.IsToolAvailable(tool));
    }

    private void ClearPanel()
    {
        if (btns is null)
            return;

        foreach (var btn in btns.Values)
            if (btn != null)
                Destroy(btn.gameObject);
        btns.Clear();
    }

    private void CreateToolButton(ToolType tool)
    {
        // A type with no tools at all gets no button, so BestTool is never called on an empty
        // sequence.
        if (!_inventoryController.AvailableTools.Any(x => x.toolType == tool))
            return;

        var go = Instantiate(btnPrefab, transform);
        var btn = go.GetComponent<Button>();
        btns[tool] = btn;

        var img = btn.GetComponent<Image>();
        img.sprite = BestTool(tool).icon;
        img.preserveAspect = true;
        // BestTool runs again at click time, so the selected tool can differ from the one whose
        // icon was set here.
        btn.onClick.AddListener(() => _inventoryController.CurrentTool = BestTool(tool));

        var bestTool = BestTool(tool);
        // Disabling the current tool's button stops it from being reselected.
        bool isCurrentTool = _inventoryController.CurrentTool == bestTool;
        var colors = btn.colors;

        if (isCurrentTool)
        {
            btn.interactable = false;
            btn.GetComponent<CanvasGroup>().alpha = 1f;
            colors.normalColor = Color.white;
        }
        else
        {
            btn.interactable = true;
            btn.GetComponent<CanvasGroup>().alpha = 1f;
            colors.normalColor = new Color(1, 0.8f, 0.415f, 1);
        }
        btn.colors = colors;

        go.name = $"Tool_{tool}";
    }
}
