/*
 * Wraps a protobuf DigTask as a client-side record. The constructor copies its status, number,
 * role and finish time, and copies its reward items into RewardInfo entries. Later status changes
 * go through DigStatus, which notifies OnStatusChange listeners. Equality and hashing use role,
 * status and finish time only.
 */
using System;
using System.Collections.Generic;
using Protobuf;

public class DigTaskEntity
{
	public enum Status
	{
		FREEZIING = 1,
		Ready,
		Working,
		Done,
		RECIEVED
	}

	public enum DigType
	{
		Normal = 1,
		Ad
	}

	public enum TaskType
	{
		Farmer = 1,
		Robber
	}

	public List<RewardInfo> items;

	public int taskNo;

	public TaskType taskType;

	private Status digStatus;

	public Action OnStatusChange;

	public long finishTimeStamp;

	public Status DigStatus
	{
		get
		{
			return digStatus;
		}
		set
		{
			digStatus = value;
			OnStatusChange?.Invoke();
		}
	}

	public DigTaskEntity(DigTask task)
	{
		// OnStatusChange has not been assigned yet, so this assignment notifies nobody.
		DigStatus = (Status)task.Status;
		taskNo = task.TaskNo;
		taskType = (TaskType)task.DigRole;
		finishTimeStamp = task.FinishTimeStamp;
		items = new List<RewardInfo>();
		for (int i = 0; i < task.Items.Count; i++)
		{
			items.Add(new RewardInfo
			{
				id = task.Items[i].ItemId,
				count = task.Items[i].Count
			});
		}
	}

	public override bool Equals(object obj)
	{
		if (obj == null || obj.GetType() != GetType())
		{
			return false;
		}
		DigTaskEntity digTaskEntity = obj as DigTaskEntity;
		// taskNo and items are not compared, so two tasks with different numbers but the same
		// role, status and finish time count as equal.
		if (taskType == digTaskEntity.taskType && DigStatus == digTaskEntity.DigStatus && finishTimeStamp == digTaskEntity.finishTimeStamp)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hashes the same fields that Equals compares, so equal entries hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		return taskType.GetHashCode() ^ DigStatus.GetHashCode() ^ finishTimeStamp.GetHashCode();
	}
}
