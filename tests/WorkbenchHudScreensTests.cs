/*
 * Boots on saves with chosen tools and resources and drives the workbench, HUD counts, tool panel
 * and screen fades through clicks, pointer events, drags and frame steps. The workbench opens from
 * the HUD's inventory button. Tools and resources are dragged from its cells onto its
 * CraftPointTracker, while private fields are read by name to see counts, grey backgrounds and
 * locks. Screen state is read as the CanvasGroup alpha and counted through the open and close
 * signals.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Game.Infrastructure;
using Game.Scripts;
using Game.Scripts.Craft;
using Game.Scripts.UI;
using Game.UI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J18 workbench, J19 HUD and tool panel, J20 screens: booted from the example's scenes, driven by clicks and drags.
public class WorkbenchHudScreensTests
{
    [Fact]
    public void InventoryButtonOpensTheWorkbenchWhereDropsLockToolsAndGreyResources()
    {
        // An empty save owns no tools, and the inventory button is then not interactable.
        Play.Boot(saved: new PlayerDataController.Data());
        Assert.False(Scenes.Find<UIHUD>().inventoryBtn.interactable);
        // Tools 0 and 1 are the sword and the axe; items 0, 0, 1, 2 give two wood, one stone and
        // one iron.
        var boot = Play.Boot(saved: new PlayerDataController.Data { inventoryData = { tools = { 0, 1 }, items = { 0, 0, 1, 2 } } });
        var inventory = boot.Resolve<IInventoryController>();
        var hud = Scenes.Find<UIHUD>();
        var bench = Scenes.Find<UIToolCraftScreen>();
        Assert.True(hud.inventoryBtn.interactable);
        Assert.Equal(0, CanvasAlpha(bench));
        var opened = 0;
        bench.OnScreenOpen.Subscribe(_ => opened++);
        // Pressing shrinks the button to 0.9 scale; after the release and a click, two frames
        // bring it back to 1, and the screen has opened once.
        hud.inventoryBtn.GetComponent<IPointerDownHandler>().OnPointerDown(Pointer());
        Assert.Equal(0.9f, hud.inventoryBtn.transform.localScale.x);
        hud.inventoryBtn.GetComponent<IPointerUpHandler>().OnPointerUp(Pointer());
        Play.Click(hud.inventoryBtn);
        Play.Frames(2);
        Assert.Equal(1f, hud.inventoryBtn.transform.localScale.x);
        Assert.Equal(1, opened);

        // Wood 2, stone 1, iron 1 are left in the cells; the Pick is not owned.
        var resources = bench.resourceCells.Where(c => !c.empty).ToDictionary(c => c.resName);
        // Only non-empty cells go into the dictionary, keyed by resource name in cell order.
        Assert.Equal(new[] { "Wood", "Stone", "Iron" }, resources.Keys);
        var tools = bench.toolCells.ToDictionary(t => t.tool.name, t => t.cell);
        Assert.True(tools["Pick"].empty);
        // With no tool chosen, no owned tool is locked.
        Assert.DoesNotContain(bench.toolCells, t => !t.cell.empty && t.lockObj.activeSelf);

        // Let go outside the craft area, the sword goes back to its cell with its image shown.
        Drag(tools["Sword"], over: false);
        Assert.False(tools["Sword"].empty);
        Assert.True(Play.Field<DragItem>(tools["Sword"], "dragItem").image.enabled);

        // Dropping the axe moves it into the tool slot and empties its cell; wood and iron then
        // show grey backgrounds and stone does not.
        Drag(tools["Axe"], over: true);
        Assert.Equal("Axe", bench.toolCell.item.name);
        Assert.True(tools["Axe"].empty);
        Assert.Equal(new[] { "Wood", "Iron" }, resources.Keys.Where(n => Play.Field<GameObject>(resources[n], "background").activeSelf));

        Drag(resources["Stone"], over: true);
        Assert.Equal("Stone", bench.resourceCell.item.name);
        // With the stone in the resource slot, only Pick and Basic pick show locks.
        Assert.Equal(new[] { "Pick", "Basic pick" }, bench.toolCells.Where(t => t.lockObj.activeSelf).Select(t => t.tool.name));

        Assert.True(resources["Stone"].empty);
        // After the craft button, the resource slot hides and every lock and grey background
        // clears.
        Play.Click(bench.craftBtn);
        Assert.False(bench.resourceCell.item.gameObject.activeSelf);
        Assert.DoesNotContain(bench.toolCells, t => t.lockObj.activeSelf);
        Assert.DoesNotContain(resources.Values, c => Play.Field<GameObject>(c, "background").activeSelf);
        // The stone cell, its last unit dragged into the slot, shows the held count again; the next tool dropped shows.
        Assert.Equal(("1", false), (Count(Play.Field<DragItem>(resources["Stone"], "dragItem")), resources["Stone"].empty));
        Drag(tools["Sword"], over: true);
        Assert.Equal(("Sword", true), (bench.toolCell.item.name, bench.toolCell.item.gameObject.activeSelf));
        var closed = 0;
        bench.OnScreenClose.Subscribe(_ => closed++);
        // Five frames without a close keep the bench at full alpha with no close signal; the close
        // button then fades it to 0 within five frames and signals once.
        Play.Frames(5);
        Assert.Equal((0, 1f), (closed, CanvasAlpha(bench)));
        Play.Click(bench.closeBtn);
        Play.Frames(5);
        Assert.Equal((1, 0f), (closed, CanvasAlpha(bench)));
        // The owned tools are still Sword then Axe, so the craft added no tool.
        Assert.Equal(new[] { "Sword", "Axe" }, inventory.AvailableTools.Select(t => t.name));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void HudCountsMoneyAndResourcesAndToolPanelMakesTheClickedTypeCurrent()
    {
        // Wood, stone and iron, the basic pick, the pick and the axe, holding the axe.
        Play.Boot(saved: new PlayerDataController.Data { inventoryData = { items = { 0, 1, 2 }, tools = { 3, 2, 1 }, currentTool = 1 } });
        var hud = Scenes.Find<UIHUD>();
        var counts = Play.Field<InventoryCell[]>(hud, "cells");
        // Each resource appears once in the save, so each HUD cell shows 1.
        Assert.Equal(new[] { "1", "1", "1" }, counts.Select(Count));

        Play.Walk(new Vector3(0, 0, -10));
        // Selling the one wood makes the coin text 2 and the wood cell 0 after ten frames.
        Play.Click(Play.Field<BuyButton[]>(Scenes.Find<UIMarketScreen>(), "btns")[0].btn);
        Play.Frames(10);
        Assert.Equal("2", Play.Field<TextMeshProUGUI>(hud, "cointText").text);
        Assert.Equal(new[] { "0", "1", "1" }, counts.Select(Count));

        var panel = Scenes.Find<ToolPanel>();
        // Three owned tools give two buttons: the basic pick and the pick share the one Tool_Pick
        // button, whose sprite is the Pick's.
        Assert.Equal(new[] { "Tool_Axe", "Tool_Pick" }, Buttons(panel).Select(b => b.name));
        // The held type's button is not interactable and white; the other is interactable and
        // tinted (1, 0.8, 0.415).
        Assert.Equal((false, Color.white), Look(panel, "Tool_Axe"));
        Assert.Equal((true, new Color(1, 0.8f, 0.415f, 1)), Look(panel, "Tool_Pick"));
        Assert.Equal("Pick", Buttons(panel).Single(b => b.name == "Tool_Pick").GetComponent<Image>().sprite.name);

        // Clicking Tool_Pick puts the Pick, not the basic pick, in the hand, and the two buttons
        // swap their looks.
        Play.Click(Buttons(panel).Single(b => b.name == "Tool_Pick"));
        Play.Frames(1);
        Assert.Equal("Pick", Hand().CurrentTool.Value.name);
        Assert.Equal((false, Color.white), Look(panel, "Tool_Pick"));
        Assert.Equal((true, new Color(1, 0.8f, 0.415f, 1)), Look(panel, "Tool_Axe"));
        Assert.Empty(Play.Errors);
    }

    /// <summary>
    /// Returns a tool button's interactable flag and normal colour; Single throws unless exactly
    /// one button has that name.
    /// </summary>
    private static (bool, Color) Look(ToolPanel panel, string name)
    {
        var button = Buttons(panel).Single(b => b.name == name);
        return (button.interactable, button.colors.normalColor);
    }

    [Fact]
    public void ScreensFadeThenSignalAndAnOpenCancelsAPendingClose()
    {
        Play.Boot(1);
        var gameplay = Scenes.Find<UIGamePlayScreen>();
        // Writing a half-second limit to the private field lets the timer run out inside the test:
        // after 10 frames it is midway, and after 30 more it is at 0 with exactly one end signal.
        Scenes.Set(gameplay, "timeLimit", 0.5f);
        var timerEnds = 0;
        gameplay.OnTimerEnd.Subscribe(_ => timerEnds++);
        Play.Frames(10);
        var timer = Play.Field<Slider>(gameplay, "timer");
        Assert.Equal(0.5f, timer.maxValue);
        Assert.InRange(timer.value, 0.01f, 0.49f);
        Play.Frames(30);
        Assert.Equal(0f, timer.value);
        Assert.Equal(1, timerEnds);

        var menu = Scenes.Find<UIMenuScreen>();
        var signals = new List<string>();
        menu.OnScreenCloseStart.Subscribe(_ => signals.Add("closing"));
        menu.OnScreenClose.Subscribe(_ => signals.Add("closed"));
        menu.OnScreenOpen.Subscribe(_ => signals.Add("opened"));
        // With a 0.2 s close, five frames find the menu mid-fade and fifteen find it hidden,
        // signalling closing and then closed.
        menu.closeDuration = 0.2f;
        Play.Click(Play.Field<Button>(menu, "startBtn"));
        Play.Frames(5);
        Assert.InRange(CanvasAlpha(menu), 0.01f, 0.99f);
        Play.Frames(10);
        Assert.Equal(0f, CanvasAlpha(menu));
        Assert.Equal(new[] { "closing", "closed" }, signals);

        // Walking into the market opens it; walking out and back in before its close ends cancels the close.
        var market = Scenes.Find<UIMarketScreen>();
        market.closeDuration = 0.5f;
        signals.Clear();
        market.OnScreenCloseStart.Subscribe(_ => signals.Add("closing"));
        market.OnScreenClose.Subscribe(_ => signals.Add("closed"));
        market.OnScreenOpen.Subscribe(_ => signals.Add("opened"));
        Play.Walk(new Vector3(0, 0, -10));
        // At -7.2 on z the player is outside the market, so its close starts; returning to -10
        // within the 0.5 s close reopens it, so no closed signal comes and the alpha ends at 1.
        Play.Walk(new Vector3(0, 0, -7.2f));
        Play.Walk(new Vector3(0, 0, -10));
        Play.Frames(30);
        Assert.Equal(1f, CanvasAlpha(market));
        Assert.Equal(new[] { "opened", "closing", "opened" }, signals);
        Assert.Empty(Play.Errors);
    }

    /// <summary>
    /// Drags a cell onto the workbench's drop area; over says whether the drop lands on it.
    /// </summary>
    private static void Drag(DraggableCell cell, bool over) =>
        Play.Drag(cell, Scenes.Find<UIToolCraftScreen>().GetComponentInChildren<CraftPointTracker>(), over);

    private static ToolController Hand() => Play.Player.GetComponent<ToolController>();

    /// <summary>
    /// A pointer at (100, 100) for the press and release events, built with no event system.
    /// </summary>
    private static PointerEventData Pointer() => new PointerEventData(null) { position = new Vector2(100, 100) };

    /// <summary>
    /// Both Count overloads read a private text field by name: resNum on HUD cells and numberOfRes
    /// on dragged items.
    /// </summary>
    private static string Count(InventoryCell cell) => Play.Field<TextMeshProUGUI>(cell, "resNum").text;

    private static string Count(DragItem item) => Play.Field<TextMeshProUGUI>(item, "numberOfRes").text;

    private static float CanvasAlpha(Component screen) => screen.GetComponent<CanvasGroup>().alpha;

    /// <summary>
    /// Keeps only buttons whose names start with Tool_, so any other buttons under the panel are
    /// left out.
    /// </summary>
    private static IEnumerable<Button> Buttons(ToolPanel panel) =>
        panel.GetComponentsInChildren<Button>().Where(b => b.name.StartsWith("Tool_"));
}
