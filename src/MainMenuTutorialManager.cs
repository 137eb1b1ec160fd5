/*
 * Runs the main-menu tutorials as linked chains of steps, picked from flags in GameContext: a
 * mission chain (mission button, level pick, random skill, start) and an upgrade chain (weapons
 * button, upgrade parts, level up). Each step highlights a UI element through UIGuider and
 * subscribes to UIActionHandler.onHandleAction. When the step's expected event name arrives, the
 * handler reports true, sometimes performs the menu action itself, and calls EndTutorial.
 * EndTutorial unsubscribes through OnEnd and starts the next step, or clears currentTutorial at
 * the end of the chain. Init must run before currentTutorial.StartTutorial, and the final step of
 * each chain sets its GameContext flag.
 */
using Jalrinor.UI;
using UnityEngine;
using Jalrinor.Tutorials;
using Jalrinor.Cs;
using Jalrinor.Tasks;
using Jalrinor.Excel;
using Jalrinor.ExSys;

public class MainMenuTutorialManager : AbsTutorialManager
{
    /// <summary>
    /// With tutorials_all off, nothing starts. With it on, the mission chain starts while
    /// tutorials_mission is false; otherwise the upgrade chain is tried.
    /// </summary>
    void Start()
    {
        if (Singleton<GameContext>.Instance.tutorials_all && !Singleton<GameContext>.Instance.tutorials_mission)
        {
            // tutorials_mission is false on this branch, so Init builds the mission chain.
            Init();
            currentTutorial.StartTutorial();
        }
        else if (Singleton<GameContext>.Instance.tutorials_all)
        {
            StartUpgrade();
        }
    }

    /// <summary>
    /// Starts only when the upgrade tutorial is pending and the _UI WeaponGoList shows an owned
    /// weapon. Init picks the chain from the flags, so if tutorials_mission is still false this
    /// starts the mission chain instead.
    /// </summary>
    public void StartUpgrade()
    {
        WeaponGoList weaponList = GameObjectPool.Instance.FindComponent<WeaponGoList>("_UI");
        if (Singleton<GameContext>.Instance.tutorials_upgrade == false && weaponList != null && weaponList.weaponInfo != null && weaponList.weaponInfo.isOwned)
        {
            Init();
            currentTutorial.StartTutorial();
        }
    }

    /// <summary>
    /// If both flags are already true, currentTutorial is left as it was.
    /// </summary>
    public override void Init()
    {
        if (Singleton<GameContext>.Instance.tutorials_mission == false)
        {
            currentTutorial = Chain(new MissionButton(), new LevelButton(), new RandomButton(), new StartButton());
        }
        else if (Singleton<GameContext>.Instance.tutorials_upgrade == false)
        {
            currentTutorial = Chain(new UpgradeButton(), new UpgradeAttack(), new LevelupButton());
        }
    }

    /// <summary>
    /// Links the steps in order under this manager and returns the first.
    /// </summary>
    private AbsTutorial Chain(params AbsTutorial[] steps)
    {
        // Needs at least one step, since steps[0] is returned. For three steps, step 0 links to
        // step 1, step 1 to step 2, and step 2 gets null, which ends the chain.
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].tutorialManager = this;
            steps[i].nextTutorial = i + 1 < steps.Length ? steps[i + 1] : null;
        }
        return steps[0];
    }

    /// <summary>
    /// Shared start and end logic for every step; subclasses supply OnStart, OnEnd and IsDone.
    /// </summary>
    public abstract class ShooterTutorial : AbsTutorial
    {
        protected ShooterTutorial() : base() { }

        public override void StartTutorial()
        {
            // A step already done shows nothing and passes straight on through EndTutorial. So a
            // chain whose flag is set walks through every step and ends with currentTutorial null.
            if (IsDone)
            {
                EndTutorial();
                return;
            }
            // Records the active step on the manager; EndTutorial clears it after the last step.
            tutorialManager.currentTutorial = this;
            OnStart();

            Singleton<FlurryLogger>.Instance.Tutorial_start(GetType().Name);
        }

        public override void EndTutorial()
        {
            // For the steps here, IsDone reads a GameContext flag, so assigning true does not
            // change what it returns. This guard only skips OnEnd and the completion log once that
            // flag is set.
            if (!IsDone)
            {
                IsDone = true;
                OnEnd();
                Singleton<FlurryLogger>.Instance.Tutorial_Complete(GetType().Name);
            }
            // The next step is started even when this one was skipped as done, which is how a
            // finished chain is walked through.
            if (nextTutorial != null)
            {
                nextTutorial.StartTutorial();
            }
            else
            {
                tutorialManager.currentTutorial = null;
            }
        }
    }

    private abstract class UpgradeTutorial : ShooterTutorial
    {
        /// <summary>
        /// The getter reads tutorials_upgrade, while the setter writes the base value. After IsDone
        /// = true, reading IsDone still returns the flag.
        /// </summary>
        public override bool IsDone { get { return Singleton<GameContext>.Instance.tutorials_upgrade; } set { base.IsDone = value; } }
    }

    private abstract class MssionTutorial : ShooterTutorial
    {
        /// <summary>
        /// Same split as the upgrade steps, with the getter reading tutorials_mission.
        /// </summary>
        public override bool IsDone { get { return Singleton<GameContext>.Instance.tutorials_mission; } set { base.IsDone = value; } }
    }

    private class UpgradeButton : UpgradeTutorial
    {
        public override void OnStart()
        {
            // The dark background stays on for the whole upgrade chain and is turned off in
            // LevelupButton.OnEnd.
            SingletonScript<UIGuider>.Instance.blackBg.SetActiveRecursively(true);

            // The handler is subscribed inside the delayed callback, so clicks made before the
            // delay runs out are not seen by this step.
            SingletonScript<Handler>.Instance.HandleDelay((m) =>
            {
                UIActionHandler.Instance.onHandleAction += OnHandleAction;
                SingletonScript<UIGuider>.Instance.ShowContent("Click WEAPONS button\nto check your weapon");
                SingletonScript<UIGuider>.Instance.Show("ready_01_btn05", "mainmenu_01_btn05_guide");
                SingletonScript<UIGuider>.Instance.ShowArrow("ready_01_btn05", UIGuider.ArrowDirection.BottomRight);
            }, 1);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
            SingletonScript<UIGuider>.Instance.HideGuide();
            SingletonScript<UIGuider>.Instance.HideContent();
            SingletonScript<UIGuider>.Instance.HideArrow();
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            bool retval = false;
            switch (uiEvent.name)
            {
                case "mainmenu_01_btn05_guide":
                    {
                        // The step itself moves the menu to the weapon state with Weapon1 before
                        // ending.
                        ShooterUIManager.Instance.Next("STATE_WEAPON", ShooterData.Instance.Weapon1());
                        retval = true;
                        EndTutorial();
                    }
                    break;
            }
            return retval;
        }
    }

    /// <summary>
    /// Ends on weapon_01_btn31 while panel51 is highlighted. OnEnd only unsubscribes, so the guide,
    /// text and arrow remain until LevelupButton replaces them.
    /// </summary>
    private class UpgradeAttack : UpgradeTutorial
    {
        public override void OnStart()
        {
            SingletonScript<Handler>.Instance.HandleDelay((m) =>
            {
                UIActionHandler.Instance.onHandleAction += OnHandleAction;
                SingletonScript<UIGuider>.Instance.ShowContent("Each weapon has 4 parts to upgrade");
                SingletonScript<UIGuider>.Instance.Show("weapon_01_panel51", "weapon_01_panel51");
                SingletonScript<UIGuider>.Instance.ShowArrow("weapon_01_panel51", UIGuider.ArrowDirection.TopRight);
            }, 0.1f);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            bool retval = false;
            switch (uiEvent.name)
            {
                case "weapon_01_btn31":
                    retval = true;
                    EndTutorial();
                    break;
            }
            return retval;
        }
    }

    /// <summary>
    /// Shows its guide at once, with no delay, since it follows UpgradeAttack while the weapon
    /// screen is already open.
    /// </summary>
    private class LevelupButton : UpgradeTutorial
    {
        public override void OnStart()
        {
            UIActionHandler.Instance.onHandleAction += OnHandleAction;
            SingletonScript<UIGuider>.Instance.ShowContent("Upgrade each part to increase\nyour weapon damage");
            SingletonScript<UIGuider>.Instance.Show("weapon_01_panelbuy02", "weapon_01_panelbuy02");
            SingletonScript<UIGuider>.Instance.ShowArrow("weapon_01_panelbuy02", UIGuider.ArrowDirection.TopLeft);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
            // Setting the flag makes IsDone true for every upgrade step, so a later rebuilt
            // upgrade chain skips straight through.
            Singleton<GameContext>.Instance.tutorials_upgrade = true;
            SingletonScript<UIGuider>.Instance.HideGuide();
            SingletonScript<UIGuider>.Instance.HideContent();
            SingletonScript<UIGuider>.Instance.HideArrow();
            SingletonScript<UIGuider>.Instance.blackBg.SetActiveRecursively(false);
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            bool retval = false;
            switch (uiEvent.name)
            {
                // All three event names end the step the same way.
                case "weapon_01_btn10":
                case "weapon_01_btn10option":
                    retval = true;
                    EndTutorial();
                    break;
                case "weapon_01_btn01":
                    retval = true;
                    EndTutorial();
                    break;
            }
            return retval;
        }
    }

    private class MissionButton : MssionTutorial
    {
        public override void OnStart()
        {
            // The dark background is switched on here and is not switched off by any mission
            // step's OnEnd.
            SingletonScript<UIGuider>.Instance.blackBg.SetActiveRecursively(true);

            SingletonScript<Handler>.Instance.HandleDelay((m) =>
            {
                SingletonScript<UIGuider>.Instance.ShowContent("Click mission button\nto select a mission");
                UIActionHandler.Instance.onHandleAction += OnHandleAction;
                SingletonScript<UIGuider>.Instance.Show("mainmenu_01_mission01", "mainmenu_01_mission01");
                SingletonScript<UIGuider>.Instance.ShowArrow("mainmenu_01_mission01", UIGuider.ArrowDirection.BottomLeft);
            }, 1);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
            SingletonScript<UIGuider>.Instance.HideGuide();
            SingletonScript<UIGuider>.Instance.HideContent();
            SingletonScript<UIGuider>.Instance.HideArrow();
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            bool retval = false;
            switch (uiEvent.name)
            {
                case "mainmenu_01_mission01":
                    // Moves the menu to the level state, where LevelButton expects the mission
                    // list.
                    ShooterUIManager.Instance.Next("STATE_LEVEL");
                    retval = true;
                    EndTutorial();
                    break;
            }
            return retval;
        }
    }

    private class LevelButton : MssionTutorial
    {
        public override void OnStart()
        {
            SingletonScript<Handler>.Instance.HandleDelay((m) =>
            {
                SingletonScript<UIGuider>.Instance.ShowContent("Select a mission!");

                // Takes the first mission info and keeps it for the click handler; an empty list
                // throws here.
                mi = ShooterData.Instance.GetMissionInfos()[0];
                UIActionHandler.Instance.onHandleAction += OnHandleAction;
                var mga = GameObjectPool.Instance.FindComponent<MissionGroupAdapter>("_UI");
                // Highlights the first mission view and points the arrow at a child found by path
                // under it.
                var go = mga.missionInfoAdapter.views[0];
                SingletonScript<UIGuider>.Instance.Show(go, "MissionInfo001");
                SingletonScript<UIGuider>.Instance.ShowArrow(go.transform.Find("missioninfo_01_panelbtn01/missioninfo_01_btn201").gameObject, UIGuider.ArrowDirection.BottomRight);
            }, 1);
        }

        private MissionInfo mi;

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            var retval = false;
            switch (uiEvent.name)
            {
                case "missioninfo_01_btn201":
                    {
                        var mga = GameObjectPool.Instance.FindComponent<MissionGroupAdapter>("_UI");
                        // Passes the stored first mission, mi, rather than data taken from the
                        // clicked view.
                        mga.missionInfoAdapter.OnMissionClick(uiEvent.gameObject, mi);

                        retval = true;
                        // A second click before the step ends is left to the menu.
                        UIActionHandler.Instance.onHandleAction -= OnHandleAction;

                        // The guide is hidden right away, while the step ends only after the 0.5
                        // delay. OnEnd's unsubscribe then removes a handler that is no longer
                        // attached, which a C# event ignores.
                        SingletonScript<UIGuider>.Instance.HideGuide();
                        SingletonScript<UIGuider>.Instance.HideContent();
                        SingletonScript<UIGuider>.Instance.HideArrow();

                        SingletonScript<Handler>.Instance.HandleDelay((msg) =>
                        {
                            EndTutorial();
                        }, 0.5f);
                    }
                    break;
            }
            return retval;
        }
    }

    /// <summary>
    /// Points at the random-skill button and fires that skill on the player's behalf when the guide
    /// is clicked.
    /// </summary>
    private class RandomButton : MssionTutorial
    {
        /// <summary>
        /// The random skill is triggered at most once per instance; a chain built again has its
        /// own step.
        /// </summary>
        bool done = false;
        public override void OnStart()
        {
            SingletonScript<Handler>.Instance.HandleDelay((m) =>
            {
                SingletonScript<UIGuider>.Instance.ShowContent("Try your luck to get unexpected effect");
                UIActionHandler.Instance.onHandleAction += OnHandleAction;
                SingletonScript<UIGuider>.Instance.Show("ready_01_btn10", "ready_01_btn10_guide");
                SingletonScript<UIGuider>.Instance.ShowArrow("ready_01_btn10", UIGuider.ArrowDirection.TopRight);
            }, 1);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
        }
        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            var retval = false;
            switch (uiEvent.name)
            {
                case "ready_01_btn10_guide":
                    {
                        // Repeated events with this name after the first are not reported as
                        // handled.
                        if (!done)
                        {
                            done = true;
                            SkillAdapter sa = GameObjectPool.Instance.FindComponent<SkillAdapter>("_UI");
                            // Calls the adapter's click method with the buy button's object, as a
                            // real click on it would.
                            sa.OnRandomSkillClick(sa.randomSkill.buy.gameObject, sa.randomSkill.buy.obj);
                            retval = true;
                            EndTutorial();
                        }
                    }
                    break;
            }
            return retval;
        }
    }

    /// <summary>
    /// The last mission step; it starts the mission and sets tutorials_mission.
    /// </summary>
    private class StartButton : MssionTutorial
    {
        /// <summary>
        /// Guards against starting the mission twice from repeated events.
        /// </summary>
        bool done = false;

        public override void OnStart()
        {
            SingletonScript<UIGuider>.Instance.ShowContent("Ready for the battle, Soldier!");
            UIActionHandler.Instance.onHandleAction += OnHandleAction;
            SingletonScript<UIGuider>.Instance.Show("ready_01_start01", "ready_01_start01_guide");
            SingletonScript<UIGuider>.Instance.ShowArrow("ready_01_start01", UIGuider.ArrowDirection.TopLeft);
        }

        public override void OnEnd()
        {
            UIActionHandler.Instance.onHandleAction -= OnHandleAction;
        }

        bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            var retval = false;
            switch (uiEvent.name)
            {
                case "ready_01_start01_guide":
                    {
                        if (!done)
                        {
                            // EndTutorial runs before the flag is set, so IsDone still reads
                            // false, OnEnd unsubscribes and the completion is logged. With no next
                            // step, currentTutorial becomes null.
                            EndTutorial();
                            done = true;
                            Singleton<GameContext>.Instance.tutorials_mission = true;
                            retval = true;

                            // The mission submitted is the one held by the ShooterPlaying scene
                            // parameter, not the mi stored by LevelButton.
                            var sp = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying");
                            Singleton<TaskManager>.Instance.Submit(new UIStartMission(sp.missionInfo));
                            Singleton<GameContext>.Instance.st_finish_totourial = 1;
                        }
                    }
                    break;
            }
            return retval;
        }
    }
}
