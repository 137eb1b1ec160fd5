using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Jalrinor.Net;

/// <summary>
/// A mission row of the game data; the battle sets the drop and task flags of the play.
/// </summary>
public class MissionInfo
{
	public string ID;
	public string name;
	public string mission_info;
	public string mission_code;
	public string mission_group;
	public string mission_scene;
	public int type;
	public bool night_vision;
	public bool is_locked;
	public int star_limit;
	public int energy_cost;
	public int machine_gun_power;
	public int sniper_power;
	public int exp;
	public string drop_item1;
	public string drop_item2;
	public string drop_item3;
	public bool item1droped;
	public bool item2droped;
	public bool item3droped;
	public bool isTried;
	public TaskInfo[] taskInfos;
	public int finishedTaskCount;

	public bool IsAvailable()
	{
		return !is_locked;
	}

	/// <summary>
	/// Counts the tasks finished in this play and keeps the best count so far.
	/// </summary>
	public void CalcFinishedTaskCount()
	{
		int count = 0;
		foreach(TaskInfo taskInfo in taskInfos)
		{
			if(taskInfo.isFinished)
			{
				count++;
			}
		}
		finishedTaskCount = Math.Max(finishedTaskCount, count);
	}

	public int GetFinishedTaskCount()
	{
		return finishedTaskCount;
	}
}

public class TaskInfo
{
	public string text;
	public bool isFinished;
}

/// <summary>
/// A mission group; an extra group's packs are downloaded from the content server.
/// </summary>
public class MissionGroup
{
	public string ID;
	public string group_icon;
	public string group_title;
	public string group_info;
	public string group_size;
	/// <summary>
	/// Comma-separated, relative to the download base URL.
	/// </summary>
	public string download_urls;

	public string PackPath(string url)
	{
		return Path.Combine(Application.persistentDataPath, ID, url);
	}

	public void Download()
	{
		foreach(string url in download_urls.Split(','))
		{
			DownloadManager.Instance.Download(ID + "/" + url, url, PackPath(url));
		}
	}

	public bool isDownloading()
	{
		return Downloaders().Exists(d => d.CurrentState == State.Waiting || d.CurrentState == State.Downloading);
	}

	public long CurrentSize()
	{
		long size = 0;
		foreach(IDownloader downloader in Downloaders())
		{
			size += downloader.CurrentSize;
		}
		return size;
	}

	public long TotalSize()
	{
		long size = 0;
		foreach(IDownloader downloader in Downloaders())
		{
			size += downloader.TotalSize;
		}
		return size;
	}

	private List<IDownloader> Downloaders()
	{
		return DownloadManager.Instance.downloaders.FindAll(d => d.Id.StartsWith(ID + "/"));
	}
}
