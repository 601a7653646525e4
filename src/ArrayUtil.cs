using System.Collections.Generic;
using UnityEngine;

public static class ArrayUtil
{
    /// <summary>
    /// 배열의 요소들을 섞는다.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <param name="seed">시드</param>
    /// <returns></returns>
    public static T[] ShuffleArray<T>(T[] array, int seed)
    {
        System.Random prng = new System.Random(seed);

        // Stops at Length - 1 because the last slot has nothing left to swap with; empty and
        // one-element arrays are left unchanged.
        for (int i = 0; i < array.Length - 1; i++)
        {
            // The upper bound of Next is exclusive, so the pick ranges over [i, Length - 1].
            int randomIndex = prng.Next(i, array.Length);
            T tempItem = array[randomIndex];
            array[randomIndex] = array[i];
            array[i] = tempItem;
        }

        return array;
    }

    /// <summary>
    /// 배열의 요소들을 섞는다.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static T[] ShuffleArray<T>(T[] array)
    {
        for (int i = 0; i < array.Length - 1; i++)
        {
            // The integer Random.Range excludes the max, so this matches the seeded version; it
            // uses the shared global random state.
            int randomIndex = Random.Range(i, array.Length);
            T tempItem = array[randomIndex];
            array[randomIndex] = array[i];
            array[i] = tempItem;
        }

        return array;
    }

    /// <summary>
    /// 중복이 없는 배열 반환.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static T[] GetDistinctValues<T>(T[] array) where T : UnityEngine.Object
    {
        if (array == null)
        {
            return null;
        }

        List<T> arr = new List<T>();

        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == null || arr.Contains(array[i]))
            {
                continue;
            }
            arr.Add(array[i]);
        }
        return arr.ToArray();
    }

    /// <summary>
    /// 배열에 데이터 추가
    /// </summary>
    /// <typeparam name="T">데이터형식</typeparam>
    /// <param name="arr">배열</param>
    /// <param name="obj">오브젝트</param>
    /// <returns>오브젝트가 추가된 배열</returns>
    public static T[] AddArray<T>(T[] arr, T obj)
    {
        if (arr == null)
        {
            arr = new T[0];
        }

        T[] newArr = new T[arr.Length + 1];

        for (int i = 0; i < arr.Length; i++)
        {
            newArr[i] = arr[i];
        }
        newArr[newArr.Length - 1] = obj;

        return newArr;
    }

    /// <summary>
    /// 배열의 특정 인덱스 제거
    /// </summary>
    /// <typeparam name="T">데이터형식</typeparam>
    /// <param name="arr">배열</param>
    /// <param name="index">삭제할 인덱스</param>
    /// <returns>요소가 제거된 배열</returns>
    public static T[] RemoveArray<T>(T[] arr, int index)
    {
        // Expects a valid index and a non-empty array; the result is always one element shorter.
        T[] removedArr = new T[arr.Length - 1];

        int newCount = 0;
        for (int i = 0; i < arr.Length; i++)
        {
            if (i != index)
            {
                removedArr[newCount] = arr[i];
                newCount++;
            }
        }

        return removedArr;
    }

    /// <summary>
    /// 배열에서 Null 제거.
    /// </summary>
    /// <typeparam name="T">데이터 형식</typeparam>
    /// <param name="arr">배열</param>
    /// <returns></returns>
    public static T[] RemoveNull<T>(T[] arr)
    {
        // Returns a new array and leaves the input untouched.
        List<T> arrList = new List<T>();
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != null)
            {
                arrList.Add(arr[i]);
            }
        }
        return arrList.ToArray();
    }
}
