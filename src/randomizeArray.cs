/*
 * Builds integer sequences from 0 to n-1 as arrays or ArrayLists, and shuffles arrays or lists in
 * place with the Fisher–Yates method; each shuffle returns the same instance it was given, so the
 * caller's reference also sees the new order.
 */
using UnityEngine;
using System.Collections;
using System;

public class randomizeArray : MonoBehaviour
{

    public int[] creatAnSimpleIntArray(int theLength)
    {
        int[] anArray = new int[theLength];

        for (int i = 0; i < theLength; ++i)
        {
            anArray[i] = i;
        }
        return anArray;
    }

    public int[] shuffleInt(int[] oriArray)
    {
        int[] arrayToShuffle = oriArray;
        for (int s = arrayToShuffle.Length - 1; s > 0; s--)
        {
            // The int overload of Random.Range excludes its upper bound, so the index falls in
            // 0..s; for length 4, s takes 3, 2 and 1 and picks from 4, 3 and then 2 slots.
            int randomIndex = UnityEngine.Random.Range(0, s + 1);

            var temp = arrayToShuffle[s];
            arrayToShuffle[s] = arrayToShuffle[randomIndex];
            arrayToShuffle[randomIndex] = temp;
        }
        return arrayToShuffle;
    }

    public string[] shuffleStringArray(string[] oriArray)
    {
        string[] arrayToShuffle = oriArray;
        for (int s = arrayToShuffle.Length - 1; s > 0; s--)
        {
            int randomIndex = UnityEngine.Random.Range(0, s + 1);

            var temp = arrayToShuffle[s];
            arrayToShuffle[s] = arrayToShuffle[randomIndex];
            arrayToShuffle[randomIndex] = temp;
        }
        return arrayToShuffle;
    }

    public ArrayList creatSimpleArrayListInt(int max)
    {
        ArrayList theList = new ArrayList();

        for (int i = 0; i < max; i++)
        {
            theList.Add(i);
        }

        return theList;
    }

    public ArrayList shuffleArrayList(ArrayList theArr)
    {
        ArrayList arrToShuffle = theArr;
        for (int s = arrToShuffle.Count - 1; s > 0; s--)
        {
            int randomIndex = UnityEngine.Random.Range(0, s + 1);

            // The list must hold only boxed ints, since any other element type makes this cast
            // throw.
            var temp = (int)arrToShuffle[s];
            arrToShuffle[s] = arrToShuffle[randomIndex];
            arrToShuffle[randomIndex] = temp;
        }
        return arrToShuffle;
    }
}
