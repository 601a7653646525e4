using System.Collections.Generic;
using UnityEngine;

public static class DataUtil
{
    /// <summary>
    /// 리소스 폴더에 있는 모든 데이터를 스크립터블 오브젝트 형태로 변환.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static T[] GetAllData<T>() where T : ScriptableObject
    {
        // An empty path loads every T under every Resources folder.
        var datas = Resources.LoadAll<T>(string.Empty);
        // Sorted by asset name so the order is deterministic.
        System.Array.Sort(datas, (T a, T b) =>
        {
            return a.name.CompareTo(b.name);
        });

        return datas;
    }

    /// <summary>
    /// Resources 폴더에 있는 특정 경로 데이터 가져옴.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path">Resources 폴더에서의 경로</param>
    /// <returns></returns>
    public static T GetData<T>(string path) where T : ScriptableObject
    {
        var data = Resources.Load<T>(path);
        return data;
    }

    /// <summary>
    /// 딕셔너리로 데이터 가져옴. 파일 이름의 데이터 접근 가능.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static Dictionary<string, T> GetDic<T>() where T : ScriptableObject
    {
        var dic = new Dictionary<string, T>();
        var datas = GetAllData<T>();

        for (int i = 0; i < datas.Length; i++)
        {
            // Dictionary.Add throws when two assets share a name.
            dic.Add(datas[i].name, datas[i]);
        }

        return dic;
    }
}
