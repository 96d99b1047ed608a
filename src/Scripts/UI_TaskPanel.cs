/*
 * Manages the task rows for either the main or the secondary quest. Both kinds share
 * SavedTasks.es3 and are kept apart by different keys, chosen from isMainQuest. The rows are
 * rebuilt from the file each time the panel is enabled, and written back from the rows on disable,
 * quit and reorder. A new-day signal drops completed tasks from the saved lists and reloads the
 * rows.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

public class UI_TaskPanel : MonoBehaviour
{
    public bool isMainQuest; //if it´s true, it´s main quest, if false, secondary quest
    public int maxTaks;
    public GameObject TaskField;
    public Transform taskPanel;

    /// <summary>
    /// Row components in panel order; TaskString and TaskComplete are scratch lists rebuilt from it
    /// on each save or load.
    /// </summary>
    List<UI_TaskField> ListofTasks;

    List<string> TaskString;
    List<bool> TaskComplete;
    private string fileName = "SavedTasks.es3";



    private void Awake()
    {
        ListofTasks = new List<UI_TaskField>();

        TaskString = new List<string>();
        TaskComplete = new List<bool>();
    }
    void Start()
    {

        // Start runs after the first OnEnable has loaded the rows, so cleaning here rebuilds them
        // without the completed tasks.
        if (PlayerManager.Instance.isNewDay)
        {
            CleanCompletedTasks();
        }
    }

    private void OnEnable()
    {
        ClearAllTasks();
        LoadTasks();

        // Subscribes to a static event; the matching removal is in OnDisable.
        DayPlan.OnNewDayPressed += ClearAllTasks;
        //Remove first to prevent multiple Listener, a closed panel still cleans on a new day
        PlayerManager.Instance.onNewDay.RemoveListener(CleanCompletedTasks);
        PlayerManager.Instance.onNewDay.AddListener(CleanCompletedTasks);
    }

    private void OnDestroy()
    {
        PlayerManager.Instance.onNewDay.RemoveListener(CleanCompletedTasks);
    }

    /// <summary>
    /// Rewrites the saved lists without completed tasks, walking backwards so RemoveAt does not
    /// shift indices still to be checked: tasks a, b and c with flags true, false and true leave
    /// only b. Tasks past the end of a shorter flag list are kept. The rows are then rebuilt from
    /// the new file contents.
    /// </summary>
    private void CleanCompletedTasks()
    {
        if (isMainQuest)
        {
            if (ES3.KeyExists("tasks", fileName))
            {
                TaskString = ES3.Load<List<string>>("tasks", fileName);
                TaskComplete = ES3.KeyExists("tasksBool", fileName) ? ES3.Load<List<bool>>("tasksBool", fileName) : new List<bool>();

                for (int i = TaskString.Count - 1; i >= 0; i--)
                {
                    if (i < TaskComplete.Count && TaskComplete[i])
                    {
                        TaskString.RemoveAt(i);
                        TaskComplete.RemoveAt(i);
                    }
                }

                ES3.Save("tasks", TaskString, fileName);
                ES3.Save("tasksBool", TaskComplete, fileName);

                ClearAllTasks();
                LoadTasks();
            }
        }
        else
        {
            if (ES3.KeyExists("tasksSecondary", fileName))
            {
                TaskString = ES3.Load<List<string>>("tasksSecondary", fileName);
                TaskComplete = ES3.KeyExists("tasksBoolSecondary", fileName) ? ES3.Load<List<bool>>("tasksBoolSecondary", fileName) : new List<bool>();

                for (int i = TaskString.Count - 1; i >= 0; i--)
                {
                    if (i < TaskComplete.Count && TaskComplete[i])
                    {
                        TaskString.RemoveAt(i);
                        TaskComplete.RemoveAt(i);
                    }
                }

                ES3.Save("tasksSecondary", TaskString, fileName);
                ES3.Save("tasksBoolSecondary", TaskComplete, fileName);

                ClearAllTasks();
                LoadTasks();
            }
        }
    }
    

    /// <summary>
    /// Builds one row per saved string. Index i in ListofTasks matches each string because callers
    /// in this class clear the rows first.
    /// </summary>
    public void LoadTasks()
    {
        if (isMainQuest)
        {
            //load only main tasks
            if (ES3.KeyExists("tasks", fileName))
            {
                TaskString = ES3.Load<List<string>>("tasks", fileName);
                if (ES3.KeyExists("tasksBool", fileName))
                {
                    TaskComplete = ES3.Load<List<bool>>("tasksBool", fileName);
                }

                for (int i = 0; i < TaskString.Count; i++)
                {
                    CreateNewTask(TaskString[i]);
                    ListofTasks[i].SetTaskComplete(TaskComplete[i]);
                }
            }
        }
        else
        {
            //load secondary tasks
            if (ES3.KeyExists("tasksSecondary", fileName))
            {
                TaskString = ES3.Load<List<string>>("tasksSecondary", fileName);
                if (ES3.KeyExists("tasksBoolSecondary", fileName))
                {
                    TaskComplete = ES3.Load<List<bool>>("tasksBoolSecondary", fileName);
                }
                for (int i = 0; i < TaskString.Count; i++)
                {
                    CreateNewTask(TaskString[i]);
                    ListofTasks[i].SetTaskComplete(TaskComplete[i]);
                }
            }
        }
    }

    /// <summary>
    /// Appends an empty row and focuses its input, unless the cap has been reached.
    /// </summary>
    public void ButtonCreateTask()
    {
        if (ListofTasks.Count >= maxTaks) return;
        CreateNewTask("");
        ListofTasks[ListofTasks.Count - 1].ActivateTask();
    }

    public void CreateNewTask(string taskText)
    {
        if (ListofTasks.Count < maxTaks)
        {
            var task = Instantiate(TaskField, taskPanel);
            ListofTasks.Add(task.GetComponent<UI_TaskField>());
            task.GetComponent<UI_TaskField>().SetTaskPanel(this);
            task.GetComponent<UI_TaskField>().SetTextTask(taskText);
        }
    }

 
    /// <summary>
    /// Destroys every row and empties all three lists; nothing is saved here.
    /// </summary>
    public void ClearAllTasks()
    {
        foreach(var task in ListofTasks)
        {
            Destroy(task.gameObject);
        }
        ListofTasks.Clear();
        TaskString.Clear();
        TaskComplete.Clear();
    }

    /// <summary>
    /// Only drops the row from the list; the file changes at the next SaveTasks.
    /// </summary>
    public void RemoveFromList(UI_TaskField task)
    {
        ListofTasks.Remove(task);
    }

    /// <summary>
    /// Snapshots the rows' text and toggle states, in ListofTasks order, into two parallel lists
    /// stored under the keys for this panel's quest type.
    /// </summary>
    public void SaveTasks()
    {
        TaskString.Clear();
        TaskComplete.Clear();

        for (int i = 0; i < ListofTasks.Count; i++)
        {
            TaskString.Add(ListofTasks[i].GetTaskText());
            TaskComplete.Add(ListofTasks[i].GetTaskComplete());
        }

        if (isMainQuest)
        {
            ES3.Save<List<string>>("tasks", TaskString, fileName);
            ES3.Save<List<bool>>("tasksBool", TaskComplete, fileName);
        }
        else
        {
            ES3.Save<List<string>>("tasksSecondary", TaskString, fileName);
            ES3.Save<List<bool>>("tasksBoolSecondary", TaskComplete, fileName);

        }
    }

    void OnApplicationQuit()
    {
        SaveTasks();
    }


    private void OnDisable()
    {
        SaveTasks();
        DayPlan.OnNewDayPressed -= ClearAllTasks;
    }


    /// <summary>
    /// Rebuilds ListofTasks from the hierarchy order left by a drag, skipping children without a
    /// UI_TaskField, then saves.
    /// </summary>
    public void UpdateTaskOrderAndSave()
    {
        ListofTasks.Clear();

        foreach (Transform child in taskPanel)
        {
            UI_TaskField task = child.GetComponent<UI_TaskField>();
            if (task != null)
            {
                ListofTasks.Add(task);
            }
        }

        SaveTasks();
    }
}
