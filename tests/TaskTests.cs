/*
 * Tests the task list by building a UI_TaskPanel around a TaskField prefab, then creating, typing,
 * completing, deleting and dragging tasks. The tests check the lists written to SavedTasks.es3 and
 * the daily records in SaveFile.es3. Main and secondary panels save under separate keys, and
 * Relaunch or a new TaskPanel call rebuilds a panel from those saves. Most actions need a
 * Host.Step before their effect on the children or the save can be read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TaskTests : GameTest
{
    /// <summary>
    /// Recreated by each TaskPanel call; it is the prefab the panel instantiates for each task.
    /// </summary>
    private static GameObject taskPrefab;

    /// <summary>
    /// The main flag picks the MainQuests or SideQuests object and sets isMainQuest. Every panel
    /// here allows at most 5 tasks, and the panel is returned after one frame.
    /// </summary>
    internal static UI_TaskPanel TaskPanel(bool main = true)
    {
        UI_TaskPanel panel = null;
        Host.Build(() =>
        {
            taskPrefab = Host.NewPrefab("TaskField");
            UI_TaskField field = Wire(taskPrefab.AddComponent<UI_TaskField>());
            // The achievement name that completing a task is expected to unlock.
            field.ACHIEVEMENT_NAME = "ACH_TASK";
            field.taskCompleteUI.SetActive(false);
            field.gameObject.AddComponent<UI_TaskDragHandle>();
            panel = UI<UI_TaskPanel>(main ? "MainQuests" : "SideQuests");
            panel.isMainQuest = main;
            panel.maxTaks = 5;
            panel.TaskField = taskPrefab;
        });
        Host.Step();
        return panel;
    }

    private static UI_TaskField Task(UI_TaskPanel panel, int i) { return panel.taskPanel.GetChild(i).GetComponent<UI_TaskField>(); }

    /// <summary>
    /// Commits text as a player would: the Return press is registered before onEndEdit is raised
    /// with the same text.
    /// </summary>
    private static void Type(UI_TaskField task, string text)
    {
        task.inputField.text = text;
        Input.PressKey(KeyCode.Return);
        task.inputField.onEndEdit.Invoke(text);
    }

    // Job 7: a task typed, completed and saved reloads from SavedTasks.es3 completed
    [Fact]
    public void TaskTypedCompletedSavedAndReloaded()
    {
        Managers();
        UI_TaskPanel panel = TaskPanel();
        panel.ButtonCreateTask();
        // Committing the first task appends a second, empty task and focuses it.
        Type(Task(panel, 0), "Read chapter 3");
        Assert.Equal(2, panel.taskPanel.childCount);
        Assert.True(Task(panel, 1).inputField.isFocused);
        Host.Step();

        // Completing shows the complete overlay and locks the text. It also unlocks the
        // achievement and records the task in today's dailyTasks entry, with currentDailyTask at
        // 1.
        Task(panel, 0).isCompleteToggle.isOn = true;
        Assert.True(Task(panel, 0).taskCompleteUI.activeSelf);
        Assert.False(Task(panel, 0).inputField.interactable);
        Assert.True(Player.IsAchievementUnlocked("ACH_TASK"));
        Assert.Equal(1, ES3.Load<int>("currentDailyTask", "SaveFile.es3"));
        Assert.Equal("Read chapter 3", ES3.Load<List<DailyTaskData>>("dailyTasks", "SaveFile.es3")[0].completedTaskIds[0]);
        // The panel is deactivated before Relaunch; the reloaded list holds the completed task and
        // the trailing empty one, saved as Read chapter 3 followed by an empty string.
        panel.gameObject.SetActive(false);

        Relaunch();
        panel = TaskPanel();
        Assert.Equal(2, panel.taskPanel.childCount);
        Assert.Equal("Read chapter 3", Task(panel, 0).GetTaskText());
        Assert.True(Task(panel, 0).GetTaskComplete());
        Assert.False(Task(panel, 1).GetTaskComplete());
        Assert.Equal(new List<string> { "Read chapter 3", "" }, ES3.Load<List<string>>("tasks", "SavedTasks.es3"));

        // at the most tasks, creating one adds none and leaves the focus where it is
        for (int i = 2; i < panel.maxTaks; i++) panel.ButtonCreateTask();
        // From 2 children, the three creates above reach the cap of 5; the extra create after
        // refocusing task 0 adds nothing and leaves focus on task 0.
        Task(panel, 0).ActivateTask();
        panel.ButtonCreateTask();
        Assert.Equal(panel.maxTaks, panel.taskPanel.childCount);
        Assert.True(Task(panel, 0).inputField.isFocused);
    }

    // The secondary list saves under its own keys; a new day removes completed tasks only
    [Fact]
    public void ListsAreSeparateAndNewDayCleansCompleted()
    {
        ES3.Save("tasks", new List<string> { "done", "todo" }, "SavedTasks.es3");
        ES3.Save("tasksBool", new List<bool> { true, false }, "SavedTasks.es3");
        Managers();
        UI_TaskPanel main = TaskPanel();
        UI_TaskPanel side = TaskPanel(false);
        // The side task is stored under tasksSecondary, separate from the main tasks key.
        side.ButtonCreateTask();
        Task(side, 0).inputField.text = "side quest";
        side.gameObject.SetActive(false);

        Assert.Equal(1, main.taskPanel.childCount);
        Assert.Equal("todo", Task(main, 0).GetTaskText());
        Assert.Equal(new List<string> { "todo" }, ES3.Load<List<string>>("tasks", "SavedTasks.es3"));
        Assert.Equal(new List<string> { "side quest" }, ES3.Load<List<string>>("tasksSecondary", "SavedTasks.es3"));

        // the date changes while the game runs: a destroyed list no longer reloads its tasks
        Object.Destroy(main.gameObject);
        Host.Step();
        // Setting Player's today to yesterday simulates a date change. Every remaining task clone
        // must belong to the side panel, so nothing is re-created for the destroyed main list.
        Host.SetField(Player, "today", System.DateTime.Today.AddDays(-1));
        Host.Step();
        Assert.All(Host.Find("TaskField(Clone)"), task => Assert.Equal(side.taskPanel, task.transform.parent));
    }

    // Backspace on an empty focused task removes it; a new day pressed clears the list
    [Fact]
    public void BackspaceRemovesEmptyTaskAndNewDayClears()
    {
        Managers();
        UI_TaskPanel panel = TaskPanel();
        panel.ButtonCreateTask();
        Task(panel, 0).inputField.text = "keep";
        // The second create leaves an empty task focused; Backspace on it, with two frames run,
        // removes it and keeps the one reading keep.
        panel.ButtonCreateTask();
        Host.Step();
        Input.PressKey(KeyCode.Backspace);
        Host.Step();
        Host.Step();
        Assert.Equal(1, panel.taskPanel.childCount);

        // NewDayPressed clears the whole list after one frame.
        Game.New("DayPlan").AddComponent<DayPlan>().NewDayPressed();
        Host.Step();
        Assert.Equal(0, panel.taskPanel.childCount);
    }

    // A task dragged by its handle above another keeps the new order in the save
    [Fact]
    public void DragKeepsOrder()
    {
        Managers();
        UI_TaskPanel panel = TaskPanel();
        foreach (string text in new[] { "first", "second", "third" })
        {
            panel.ButtonCreateTask();
            Task(panel, panel.taskPanel.childCount - 1).inputField.text = text;
        }
        // Tasks are placed 50 units apart, top to bottom; dragging the third to y 10 puts it above
        // the first, so the saved order becomes third, first, second.
        for (int i = 0; i < 3; i++) Task(panel, i).transform.localPosition = new Vector3(0, -50 * i, 0);
        Host.Step();

        UI_TaskDragHandle handle = Task(panel, 2).GetComponent<UI_TaskDragHandle>();
        handle.OnBeginDrag(new PointerEventData());
        handle.OnDrag(new PointerEventData { position = new Vector2(0, 10) });
        handle.OnEndDrag(new PointerEventData());
        Host.Step();

        Assert.Equal(new List<string> { "third", "first", "second" }, ES3.Load<List<string>>("tasks", "SavedTasks.es3"));
    }
}
