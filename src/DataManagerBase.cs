/*
 * Gives each table manager a lazily created singleton. Its data is loaded from Resources at the
 * subclass's AssetPath the first time Instance is read.
 */
using UnityEngine;

/// <summary>
/// 配置表管理基类：第一次取 Instance 时从 Resources 读入 AssetPath 的表
/// </summary>
public abstract class DataManagerBase<TManager, TVO> where TManager : DataManagerBase<TManager, TVO>, new() where TVO : ScriptableObject
{
    private static TManager instance;

    public static TManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TManager();
                // AssetPath is read on the new instance, so the subclass override picks the file.
                // Resources.Load gives null for a missing asset, which leaves data null.
                instance.data = Resources.Load<TVO>(instance.AssetPath);
            }
            return instance;
        }
    }

    protected abstract string AssetPath { get; }

    protected TVO data;
}
