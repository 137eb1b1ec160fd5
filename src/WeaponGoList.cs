using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Net;
using UniRx;

/// <summary>
/// The weapon screen's models, one a weapon in the data's order; the one shown is turned by
/// eulerOffset.
/// </summary>
public class WeaponGoList : MonoBehaviour
{
	public List<GameObject> models = new List<GameObject>();
	public WeaponInfo weaponInfo;
	public int currentPart;
	public int currentIndex;
	public Vector2 eulerOffset;
	public UILabel downloadLabel;
	public UISprite downloadProgress;

	void Awake()
	{
		Goto(0);
	}

	void Start()
	{
		DownloadManager.Instance.onProgress += OnDownload;
		DownloadManager.Instance.onFinish += OnDownload;
	}

	void OnDestroy()
	{
		DownloadManager.Instance.onProgress -= OnDownload;
		DownloadManager.Instance.onFinish -= OnDownload;
	}

	/// <summary>
	/// Download events come from worker threads; the readout is redrawn on the main thread.
	/// </summary>
	void OnDownload(IDownloader downloader)
	{
		MainThreadDispatcher.Post(UpdateProgress);
	}

	public void Goto(int index)
	{
		currentIndex = index;
		weaponInfo = ShooterData.Instance.GetWeaponInfos()[index];
		for(int i = 0; i < models.Count; i++)
		{
			models[i].SetActiveRecursively(i == index);
		}
		models[index].transform.localEulerAngles = eulerOffset;
	}

	/// <summary>
	/// Shows how far the pack downloads under way have got.
	/// </summary>
	public void UpdateProgress()
	{
		long current = 0;
		long total = 0;
		foreach(IDownloader downloader in DownloadManager.Instance.downloaders)
		{
			if(downloader.CurrentState == State.Waiting || downloader.CurrentState == State.Downloading)
			{
				current += downloader.CurrentSize;
				total += downloader.TotalSize;
			}
		}
		downloadLabel.text = StringUtils.ToSize(current) + "/" + StringUtils.ToSize(total);
		downloadProgress.fillAmount = total > 0 ? current * 1.0f / total : 0;
	}
}
