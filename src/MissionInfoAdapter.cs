/*
 * Fills a list of mission rows, or, when the group still needs a download on a high-level device,
 * shows a download panel and hides every row. Row 0 decides the mode: ResetView stores isDownload
 * and isAllLocked while handling index 0 and reads them for all later indices, so each pass must
 * start at index 0. Download events from the DownloadManager singleton are filtered by group ID,
 * posted to the main thread and throttled. They then update the progress bar or reset this adapter
 * and the MissionGroupAdapter.
 */
using UnityEngine;
using Jalrinor.Excel;
using Jalrinor.Components;
using Jalrinor.Scenes;
using Jalrinor.UI;
using Jalrinor.Net;
using Jalrinor.Cs;
using UniRx;

public class MissionInfoAdapter : AbsListAdapter<MissionInfo> {
	public Camera uiCamera;
	/// <summary>
	/// Tints applied to every sprite of a row: white when the mission is available, gray otherwise;
	/// white also undoes the gray on the lock and requirement sprites.
	/// </summary>
	private static Color sColorAvailable = Color.white;
	private static Color sColorInavailable = Color.gray;
	
	/// <summary>
	/// bg, lockIcon, starIcon and starLabel form an overlay set only from row 0: hidden in download
	/// mode, shown with the star limit when row 0's mission is locked.
	/// </summary>
	public UISprite bg;
	public UISprite lockIcon;
	public UISprite starIcon;
	public UILabel starLabel;
	public UISprite downloadIcon;
	public UILabel downloadTitle;
	public UILabel downloadDescription;
	public UILabel downloadSize;
	public NGUIClick downloadClick;
	public GameObject downloadGo;
	public GameObject missionGo;
	public GameObject downloadBtnGo;
	public GameObject downloadProgressGo;
	public UILabel downloadProgressLabel;
	public UISprite downloadProgress;

	/// <summary>
	/// Time.realtimeSinceStartup of the last handled finish event; lastProgress does the same for
	/// progress events, so each kind is throttled on its own clock.
	/// </summary>
	private float lastState = 0;
	/// <summary>
	/// Set only when row 0 enters download mode; while it is null both download handlers ignore
	/// every event.
	/// </summary>
	private MissionGroup missionGroup;
	private float lastProgress = 0;
	/// <summary>
	/// True when row 0 is locked; later rows then hide their own lock sprite because the overlay
	/// already shows the lock.
	/// </summary>
	private bool isAllLocked = false;
	/// <summary>
	/// Read by every row after row 0: true hides all row views.
	/// </summary>
	public bool isDownload = false;
	
	private void Start() {
		// OnDestroy removes these same handlers, so the singleton does not keep calling a
		// destroyed adapter.
		DownloadManager.Instance.onFinish += OnDownloadFinish;
		DownloadManager.Instance.onProgress += OnDownloadProgress;
	}
	
	private void OnDestroy() {
		DownloadManager.Instance.onFinish -= OnDownloadFinish;
		DownloadManager.Instance.onProgress -= OnDownloadProgress;
	}
	
    private void OnDownloadFinish(IDownloader downloader) {
		// Only downloads whose Id contains the current group's ID concern this list.
		if(missionGroup != null && downloader.Id.Contains(missionGroup.ID)) {
			MainThreadDispatcher.Post (() =>//主线程更新UI
		  	{	
				// A finish event handled less than 0.1 s after the previous one is dropped, so a
				// burst of finishes leads to a single pair of Reset calls.
				if(Time.realtimeSinceStartup - lastState < 0.1f) {
					return;
				}
				lastState = Time.realtimeSinceStartup;
				// Completed needs no message and both error states show a toast; every handled
				// event then ends in the two Reset calls below.
				switch(downloader.CurrentState) {
				case State.Completed: {
					break;
				}
				case State.ErrorSecure:
				case State.ServerError: {
			    	SingletonScript<UIToaster>.Instance.Toast("Network connect failed!");
					break;
				}
				}
				Reset();
		    	GameObjectPool.Instance.FindComponent<MissionGroupAdapter>("_UI").Reset();
			});
		}
	}
	
	private void OnDownloadProgress(IDownloader downloader) {
		if(missionGroup != null && downloader.Id.Contains(missionGroup.ID)) {
			MainThreadDispatcher.Post (() =>//主线程更新UI
		   	{	
				// At most one progress update per 0.1 s of real time; a skipped event is not
				// replayed, and the next accepted one reads the current sizes anyway.
				if(Time.realtimeSinceStartup - lastProgress < 0.1f) {
					return;
				}
				lastProgress = Time.realtimeSinceStartup;
				UpdateProgress();
			});
		}
	}
	
	private void UpdateProgress() {
		// Sizes come from the group at call time, not from the event; for example 5 MB of 20 MB
		// gives fillAmount 0.25.
		long current = missionGroup.CurrentSize();
		long total = missionGroup.TotalSize();
		downloadProgressLabel.text = StringUtils.ToSize(current) + "/" + StringUtils.ToSize(total);
		downloadProgress.fillAmount = current * 1.0f / total;
	}

	public override void ResetView (int index, GameObject view) {
		MissionInfo item = GetItem(index);
		if(item != null) {
			// The download panel appears only if the group needs a download, is not downloaded yet
			// and the device reports a high system level; otherwise row 0 sets up the normal list.
			if(index == 0) {
				if(ShooterData.Instance.IsNeedDownload(item.mission_group) && !ShooterData.Instance.IsDownloaded(item.mission_group) && SysInfoManager.IsSysLevelHigh) {
					missionGroup = ShooterData.Instance.GetExtraMissionGroup(item.mission_group);
					bg.gameObject.SetActiveRecursively(true);
					downloadGo.SetActiveRecursively(true);
					// The scene image sprite is found by child name under downloadGo and shows the
					// group's icon.
					NGUIRes.SetIcon(downloadGo.transform.Find("download_01_sceneimg01").GetComponent<UISprite>(), missionGroup.group_icon, true);
					NGUIRes.SetText(downloadTitle, missionGroup.group_title);
					NGUIRes.SetText(downloadDescription, missionGroup.group_info);
					NGUIRes.SetText(downloadSize, missionGroup.group_size);
					// A download already under way shows the progress bar instead of the button,
					// so revisiting the list keeps the progress visible.
					if(missionGroup.isDownloading()) {
						downloadBtnGo.SetActiveRecursively(false);
						downloadProgressGo.SetActiveRecursively(true);
					}
					else {
						downloadBtnGo.SetActiveRecursively(true);
						downloadProgressGo.SetActiveRecursively(false);
					}
					// Clearing before adding keeps repeated ResetView calls from stacking
					// OnDownloadClick handlers; obj carries the group to the click handler.
					downloadClick.ClearListener();
					downloadClick.obj =  missionGroup;
					downloadClick.onClick += OnDownloadClick;
					missionGo.SetActiveRecursively(false);
					isDownload = true;
					// bg is switched on at the start of this branch and off here, so in download
					// mode the overlay and its lock, star icon and label all end hidden.
					bg.gameObject.SetActiveRecursively(false);
					lockIcon.gameObject.SetActiveRecursively(false);
					starIcon.gameObject.SetActiveRecursively(false);
					starLabel.gameObject.SetActiveRecursively(false);
					isAllLocked = false;
				}
				else {
					bg.gameObject.SetActiveRecursively(false);
					downloadGo.SetActiveRecursively(false);
					missionGo.SetActiveRecursively(true);
					isDownload = false;
					if(item.is_locked) {
						bg.gameObject.SetActiveRecursively(true);
						lockIcon.gameObject.SetActiveRecursively(true);
						starIcon.gameObject.SetActiveRecursively(true);
						starLabel.gameObject.SetActiveRecursively(true);
						starLabel.text = item.star_limit.ToString();
						isAllLocked = true;
					}
					else {
						bg.gameObject.SetActiveRecursively(false);
						lockIcon.gameObject.SetActiveRecursively(false);
						starIcon.gameObject.SetActiveRecursively(false);
						starLabel.gameObject.SetActiveRecursively(false);
						isAllLocked = false;
					}
				}
			}
			// In download mode every row, row 0 included, is hidden and nothing more about it is
			// filled in.
			if(isDownload) {
				view.SetActiveRecursively(false);
				return;
			}
			view.SetActiveRecursively(true);
			Transform tranform = view.transform.Find("missioninfo_01_panelbtn01/missioninfo_01_nub101");
			if(tranform != null) {
				UILabel uiLabel = tranform.GetComponent<UILabel>();
				// Only the part before the first dot is shown, for example "12.3" shows "12"; a
				// code without a dot shows as it is.
				uiLabel.text = item.mission_code.Contains(".") ? item.mission_code.Split('.')[0] : item.mission_code;
			}
			// Same clear-then-add pattern as the download button; the row's MissionInfo rides on
			// obj.
			NGUIClick ngUIWidgetClick = view.transform.Find("missioninfo_01_panelbtn01/missioninfo_01_btn201").GetComponent<NGUIClick>();
			ngUIWidgetClick.ClearListener();
			ngUIWidgetClick.obj =  item;
			ngUIWidgetClick.onClick += OnMissionClick;
			
			// Every anchor and stretch in the row gets the shared UI camera, so their layout is
			// computed against it.
			UIAnchor[] uiAnchors = view.GetComponentsInChildren<UIAnchor>();
			for(int i = 0; i < uiAnchors.Length; ++i) {
				uiAnchors[i].uiCamera = uiCamera;
			}
			UIStretch[] uiStretches = view.GetComponentsInChildren<UIStretch>();
			for(int i = 0; i < uiStretches.Length; ++i) {
				uiStretches[i].uiCamera = uiCamera;
			}
			
			// Stars fill from the right: one finished task lights star103, two light star102 and
			// star103, three light all; any other count leaves the sprites as they were.
			switch(item.GetFinishedTaskCount()) {//根据已完成的任务数确定完成的星星状态显示
			case 0: {
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star101").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star102").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star103").enabled = false;
				break;
			}
			case 1: {
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star101").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star102").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star103").enabled = true;
				break;
			}
			case 2: {
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star101").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star102").enabled = true;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star103").enabled = true;
				break;
			}
			case 3: {
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star101").enabled = true;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star102").enabled = true;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star103").enabled = true;
				break;
			}
			}
			
			// Each type picks a style icon; types 4 and 5 share one icon and are the only ones
			// showing the boss sprite; an unlisted type only hides the boss sprite and keeps
			// whatever style icon was set before.
			switch(item.type) {
			case 1: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_01", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			case 6: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_06", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			case 7: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_05", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			case 3: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_02", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			case 2: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_03", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			case 4: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_04", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = true;
				break;
			}
			case 5: {
		    	NGUIRes.SetIcon(GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lvstyle01"), "UI/All0.lvstyle_04", true);
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = true;
				break;
			}
			default: {
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_boss01").enabled = false;
				break;
			}
			}
			if(item.night_vision == true) {
					GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_night01").enabled = true;
			}
			else {
					GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_night01").enabled = false;
			}
			// The tint loop covers every sprite in the row, including stars, lock and star104,
			// which is why some sprites get their color set again afterwards.
			if(item.IsAvailable()) {
				UISprite[] uiSprites = view.GetComponentsInChildren<UISprite>();
				for(int i = 0; i < uiSprites.Length; ++i) {
					uiSprites[i].color = sColorAvailable;
				}
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lock01").enabled = false;
				view.transform.Find("missioninfo_01_panelbtn01/missioninfo_01_nub101").GetComponent<UILabel>().enabled = true;
			}
			else {
				UISprite[] uiSprites = view.GetComponentsInChildren<UISprite>();
				for(int i = 0; i < uiSprites.Length; ++i) {
					uiSprites[i].color = sColorInavailable;
				}
				// If the overlay already shows a lock, the row's lock stays hidden; otherwise it
				// is shown and set back to white after the gray tint.
				if(isAllLocked) {
					GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lock01").enabled = false;
				}
				else {
					GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lock01").enabled = true;
					GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_lock01").color = sColorAvailable;
				}
				// Unavailable rows hide their mission number.
				view.transform.Find("missioninfo_01_panelbtn01/missioninfo_01_nub101").GetComponent<UILabel>().enabled = false;
			}
		    // A locked row whose star limit is above the player's level shows the requirement;
		    // every other row hides nub102 and star104.
		    if((item.star_limit > GameContext.Instance.player_level) && item.is_locked) {
				GetChild<UILabel>(view, "missioninfo_01_panelbtn01/missioninfo_01_nub102").text = item.star_limit.ToString();
				GetChild<UILabel>(view, "missioninfo_01_panelbtn01/missioninfo_01_nub102").enabled = true;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star104").enabled = true;
				// Sets star104 back to white after the gray tint, so the requirement stays
				// readable.
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star104").color = sColorAvailable;
			}
			else {
				GetChild<UILabel>(view, "missioninfo_01_panelbtn01/missioninfo_01_nub102").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star104").enabled = false;
				GetChild<UISprite>(view, "missioninfo_01_panelbtn01/missioninfo_01_star104").color = sColorAvailable;
			}
		}
		else {
			// Indices without an item hide their view.
			view.SetActiveRecursively(false);
		}
	}
	
	public void OnMissionClick(GameObject go, object obj) {
		if(obj != null) {
			MissionInfo missionInfo = (MissionInfo)obj;
			// Clicks on unavailable missions are ignored.
			if(missionInfo.IsAvailable()) {
				// The mission ID is stored on the context and the mission in the scene param for
				// "ShooterPlaying" before the UI moves to STATE_READY with the same mission.
				GameContext.Instance.tmp_current_mission = missionInfo.ID;
				PlayingSceneParam playingSceneParam = new PlayingSceneParam();
				playingSceneParam.missionInfo = missionInfo;
				SceneManager.Instance.SetSceneParam("ShooterPlaying", playingSceneParam);
				ShooterUIManager.Instance.Next("STATE_READY", missionInfo);
			}
		}
	}
	
	public void OnDownloadClick(GameObject go, object obj) {
		if(obj != null) {
			MissionGroup missionGroup = (MissionGroup)obj;
			// Download is called before Reset and before the weapon list's UpdateProgress, so both
			// run after the download has started; the download is then logged with the group ID
			// and st_install_day.
			missionGroup.Download();
			Reset();
			GameObjectPool.Instance.FindComponent<WeaponGoList>("_UI").UpdateProgress();
			FlurryLogger.Instance.Download_pack(missionGroup.ID, GameContext.Instance.st_install_day);
		}
	}
}
