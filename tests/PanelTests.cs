/*
 * Drives the UI behaviours of a built scene through their public methods, button click events and
 * simulated pointer input. It then asserts the visible outcome: which panels and buttons are
 * active, and the scales, positions, texts, cursor and clip on UISource. Each test calls
 * Managers(), creates its objects inside Host.Build, then steps one frame before acting.
 * Time-based effects are checked by advancing the clock with Host.Run, so each assertion depends
 * on the seconds run before it. For example, the loading text is read after 0.6 s plus 0.2 s of
 * running.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PanelTests : GameTest
{
    /// <summary>
    /// Creates a named child under the parent with a Button and an Image on the same object; the
    /// tab assertion later reads the sprite through button.image.
    /// </summary>
    private static Button MenuButton(string name, Transform parent)
    {
        Button button = Game.New(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        return button;
    }

    // Job 22: the left panel, the book menu and tabs open and close their panels as coded
    [Fact]
    public void PanelsOpenAndClose()
    {
        Managers();
        // The components are declared outside the setup lambda so the assertions can reach them
        // once Host.Build has run it.
        UI_LeftPanel left = null;
        UI_BookMenu book = null;
        UI_TabController tabs = null;
        Host.Build(() =>
        {
            GameObject canvas = Game.New("Canvas");
            // Keeps the canvas, and with it the left panel, alive through the LoadNewScene call
            // further down, so the panel can still be checked after the scene change.
            Object.DontDestroyOnLoad(canvas);
            left = Wire(Game.New("LeftPanel", canvas.transform).AddComponent<UI_LeftPanel>(), "noteManager");
            book = Game.New("Book", canvas.transform).AddComponent<UI_BookMenu>();
            book.buttonCategory = new Button[3];
            book.Panels = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                book.buttonCategory[i] = MenuButton("Category" + i, book.transform);
                // With x_offset 10 the selected category button is expected at anchoredPosition.x
                // -10 and the others at 0.
                book.buttonCategory[i].gameObject.AddComponent<UI_BookMenu_Button>().x_offset = 10f;
                book.Panels[i] = Game.New("Page" + i, book.transform);
            }
            tabs = Game.New("Tabs", canvas.transform).AddComponent<UI_TabController>();
            tabs.tabs = new List<UI_TabController.Tab>();
            // Two tabs, each pairing its own button with its own panel.
            for (int i = 0; i < 2; i++) tabs.tabs.Add(new UI_TabController.Tab { button = MenuButton("Tab" + i, tabs.transform), panel = Game.New("TabPanel" + i, tabs.transform) });
        });
        Host.Step();
        // Forces the left panels into a known closed state before any Open call, so each later
        // assertion reflects only the calls made after it.
        left.CloseAllLeftPanel();
        left.PanelTask.SetActive(false);
        left.PanelNotes.SetActive(false);

        left.OpenTimerPanel();
        Assert.True(left.PanelTimer.activeSelf);
        left.OpenTaskPanel();
        // Opening notes after timer and task leaves only notes active, so each Open call is
        // expected to close the other left panels.
        left.OpenNotesPanel();
        Assert.False(left.PanelTimer.activeSelf);
        Assert.False(left.PanelTask.activeSelf);
        Assert.True(left.PanelNotes.activeSelf);
        left.OpenWeatherPanel();
        Assert.True(left.PanelWeatherButtons.activeSelf);
        // The hub buttons are hidden by hand so their return after the scene load can be observed;
        // the weather buttons close at once, while the hub buttons show only after 1.5 s have run.
        left.PanelHubButtons.SetActive(false);
        SceneTransitionManager.Instance.LoadNewScene(1);
        Assert.False(left.PanelWeatherButtons.activeSelf);
        Host.Run(1.5f);
        Assert.True(left.PanelHubButtons.activeSelf);

        // The first page is open before any click; the click on category 2 takes effect only after
        // 0.2 s have run, which also leaves the pageTurn clip on UISource.
        Assert.True(book.Panels[0].activeSelf);
        book.buttonCategory[2].onClick.Invoke();
        Host.Run(0.2f);
        Assert.False(book.Panels[0].activeSelf);
        Assert.True(book.Panels[2].activeSelf);
        Assert.Equal(-10f, ((RectTransform)book.buttonCategory[2].transform).anchoredPosition.x, 3);
        Assert.Equal(0f, ((RectTransform)book.buttonCategory[0].transform).anchoredPosition.x, 3);
        Assert.Equal("pageTurn", Playing("UISource"));

        Assert.True(tabs.tabs[0].panel.activeSelf);
        // Unlike the book menu, the tab switch is checked without running time: the first panel
        // hides and the clicked tab takes selectedSprite straight away.
        tabs.tabs[1].button.onClick.Invoke();
        Assert.False(tabs.tabs[0].panel.activeSelf);
        Assert.Equal(tabs.selectedSprite, tabs.tabs[1].button.image.sprite);
    }

    // Hover scales buttons and shows translated tooltips; the camera drags and clamps; idle hides buttons
    [Fact]
    public void HoverTooltipsAndCamera()
    {
        Managers();
        UI_ButtonScale scale = null;
        CameraDrag drag = null;
        MainRoomCameraButtons roomButtons = null;
        HideButton hide = null;
        UI_notHidden notHidden = null;
        UI_LevelHoverText levelHover = null;
        InteractiveCursor cursor = null;
        Host.Build(() =>
        {
            drag = RoomCamera();
            // The drag speed sets how far each drag moves the camera; the bound checked later is
            // reached only after many repeated drags.
            drag.dragSpeed = 20f;
            scale = Game.New("Button").AddComponent<UI_ButtonScale>();
            scale.hasTooltip = true;
            // A localisation key; the tooltip is expected to show its translation, River, rather
            // than the key itself.
            scale.tooltipMessage = "SCENE.NAME.02";
            roomButtons = UI<MainRoomCameraButtons>("RoomButtons");
            notHidden = UI<UI_notHidden>("NotHidden");
            hide = UI<HideButton>("HideButton");
            hide.uI_NotHidden = notHidden;
            levelHover = UI<UI_LevelHoverText>("Level");
            cursor = UI<InteractiveCursor>("Cursor");
            // A 4 by 4 collider tagged InteractiveZone; with the pointer placed at 960, 540 the
            // cursor component is expected to find it and switch to its interactive cursor.
            GameObject zone = Game.New("Desk");
            zone.tag = "InteractiveZone";
            zone.AddComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
        });
        Host.Step();
        TooltipManager tooltips = TooltipManager.Instance;

        // Entering scales the button to 1.2 over the 0.2 s run, opens the tooltip box and plays
        // the hover clip; exiting resets the scale to 1 and hides the box without any time
        // passing.
        scale.OnPointerEnter(new PointerEventData());
        Host.Run(0.2f);
        Assert.Equal(1.2f, scale.transform.localScale.x, 3);
        Assert.True(tooltips.tooltipBox.activeSelf);
        Assert.Equal("River", tooltips.textComponent.text);
        Assert.Equal("hover", Playing("UISource"));
        scale.OnPointerExit(new PointerEventData());
        Assert.Equal(1f, scale.transform.localScale.x);
        Assert.False(tooltips.tooltipBox.activeSelf);
        // A bare TooltipTrigger opens the same shared tooltip box.
        Game.New("Trigger").AddComponent<TooltipTrigger>().OnPointerEnter(new PointerEventData());
        Assert.True(tooltips.tooltipBox.activeSelf);
        levelHover.OnPointerEnter(new PointerEventData());
        Assert.True(levelHover.hoverText.activeSelf);

        // After one frame at this pointer position the tooltip box sits at the pointer, the bed
        // button shows and the desk button stays hidden; 2.1 s with no movement then hides the bed
        // button.
        Input.SetMousePosition(new Vector3(960, 540, 0));
        Host.Step();
        Assert.Equal(cursor.interactiveCursor, Cursor.current);
        Assert.Equal(new Vector3(960, 540, 0), tooltips.tooltipBox.transform.position);
        Assert.True(roomButtons.buttonBed.gameObject.activeSelf);
        Assert.False(roomButtons.buttonDesk.gameObject.activeSelf);
        Host.Run(2.1f);
        Assert.False(roomButtons.buttonBed.gameObject.activeSelf);

        // Right button held, then the pointer moved from x 960 to 0: dragging towards the left
        // moves the camera to positive x.
        Input.SetMouseButton(1, true);
        Host.Step();
        Input.SetMousePosition(new Vector3(0, 540, 0));
        Host.Run(3f);
        Assert.True(drag.mainCamera.transform.position.x > 0f);
        // Each pass releases, moves the pointer back to the right edge without dragging, presses
        // again and drags left, so the camera keeps moving the same way until it stops at 10.3.
        for (int i = 0; i < 40; i++)
        {
            Input.SetMouseButton(1, false);
            Input.SetMousePosition(new Vector3(1920, 540, 0));
            Host.Step();
            Input.SetMouseButton(1, true);
            Host.Step();
            Input.SetMousePosition(new Vector3(0, 540, 0));
            Host.Run(0.2f);
        }
        Assert.Equal(10.3f, drag.mainCamera.transform.position.x, 3);
        Input.SetMouseButton(1, false);
        // The bedroom move runs on its own over time, reaching x -21 within 3 s; one more frame
        // lets the cursor fall back to the default cursor.
        drag.CameraGoBedroom();
        Host.Run(3f);
        Assert.Equal(-21f, drag.mainCamera.transform.position.x, 2);
        Host.Step();
        Assert.Equal(cursor.defaultCursor, Cursor.current);

        // Hiding the UI disables the main canvas; after 2.1 s idle the hide button also
        // disappears, and moving the pointer brings it back.
        notHidden.HideUI();
        Assert.True(notHidden.IsCanvasHidden());
        Assert.False(notHidden.MainCanvas.enabled);
        Host.Run(2.1f);
        Assert.False(hide.hideUIButton.gameObject.activeSelf);
        Input.SetMousePosition(new Vector3(100, 100, 0));
        Host.Step();
        Assert.True(hide.hideUIButton.gameObject.activeSelf);
    }

    // Scrolling, dropdown images, pop-ups, loading text, window mode, quit and links behave as coded
    [Fact]
    public void SmallWidgets()
    {
        Managers();
        ScrollViewController scroll = null;
        UI_DropdownWithImage dropdown = null;
        UI_AnimPopup popup = null;
        UI_LoadingTextController loading = null;
        UI_LoreUnlockedPopUp lorePopup = null;
        SlideTaskList taskList = null;
        GameObject fpsDisplay = null;
        Host.Build(() =>
        {
            scroll = UI<ScrollViewController>("Scroll");
            dropdown = UI<UI_DropdownWithImage>("NoteColor");
            // Option 1 maps to the second sprite, named pink, which the dropdown shows once its
            // value is set to 1.
            dropdown.optionImages = new List<Sprite> { Game.Art<Sprite>("white"), Game.Art<Sprite>("pink") };
            popup = Game.New("Popup").AddComponent<UI_AnimPopup>();
            // Starts inactive at scale 1, so enabling it later starts the grow to scale 2 that
            // completes within 0.2 s.
            popup.targetScale = new Vector3(2f, 2f, 1f);
            popup.initialScale = Vector3.one;
            popup.gameObject.SetActive(false);
            loading = UI<UI_LoadingTextController>("Loading");
            lorePopup = Game.New("LorePopup").AddComponent<UI_LoreUnlockedPopUp>();
            // Both sliding windows move their own RectTransform; the lore pop-up starts its slide
            // when activated, the task list when SlideIn is called.
            lorePopup.uiWindow = (RectTransform)lorePopup.transform;
            lorePopup.gameObject.SetActive(false);
            taskList = Game.New("TaskList").AddComponent<SlideTaskList>();
            taskList.uiWindow = (RectTransform)taskList.transform;
            fpsDisplay = Game.New("FPS");
            fpsDisplay.AddComponent<UI_FPSDisplay>();
        });
        Host.Step();
        // After the first frame the FPS display object has switched itself off and the loading
        // text shows one dot; 0.8 s later it shows two.
        Assert.False(fpsDisplay.activeSelf);
        Assert.Equal("Loading.", loading.loadingText.text);

        // One click on slide right is expected to move the scroll to normalized position 0.2
        // within 0.6 s.
        scroll.slideRightButton.onClick.Invoke();
        Host.Run(0.6f);
        Assert.Equal(0.2f, scroll.scrollRect.horizontalNormalizedPosition, 3);
        dropdown.dropdown.value = 1;
        Assert.Equal("pink", dropdown.selectedImage.sprite.name);
        popup.gameObject.SetActive(true);
        Host.Run(0.2f);
        Assert.Equal(2f, popup.transform.localScale.x, 3);
        Assert.Equal("Loading..", loading.loadingText.text);

        lorePopup.gameObject.SetActive(true);
        taskList.SlideIn();
        // Both windows start one screen width to the right and reach x 0 within 1 s. By 6.5 s in
        // total, the lore pop-up has deactivated and the task list has slid back to Screen.width.
        Assert.Equal(Screen.width, lorePopup.uiWindow.anchoredPosition.x);
        Assert.Equal(Screen.width, taskList.uiWindow.anchoredPosition.x);
        Host.Run(1f);
        Assert.Equal(0f, lorePopup.uiWindow.anchoredPosition.x, 3);
        Assert.Equal(0f, taskList.uiWindow.anchoredPosition.x, 3);
        Host.Run(5.5f);
        Assert.False(lorePopup.gameObject.activeSelf);
        Assert.Equal(Screen.width, taskList.uiWindow.anchoredPosition.x, 3);

        var topBar = Game.New("TopBar").AddComponent<UI_TopBarPanel>();
        // The first toggle leaves full screen at 1600 pixels wide; the second returns to full
        // screen.
        topBar.OnToggleWindowMode();
        Assert.False(Screen.fullScreen);
        Assert.Equal(1600, Screen.width);
        topBar.OnToggleWindowMode();
        Assert.True(Screen.fullScreen);
        var link = Game.New("Link").AddComponent<UI_YouTubeLinkButton>();
        link.youtubeLink = "https://www.youtube.com/@ExampleStudio";
        // The opened link is recorded in Application.OpenedURLs, and the close button sets
        // Application.QuitRequested instead of ending the run.
        link.OpenYoutube();
        Assert.Equal(link.youtubeLink, Application.OpenedURLs[0]);
        topBar.OnCloseButtonClick();
        Assert.True(Application.QuitRequested);
    }
}
