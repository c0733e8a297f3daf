using UnityEngine;
using System;

public class resizeTheText : MonoBehaviour
{
    public string ResolveTextSize(string input, int lineLength)
    {

        // Split string by char " "         
        string[] words = input.Split(" "[0]);

        // Prepare result
        string result = String.Empty;

        // Temp line string
        string line = String.Empty;

        // for each all words           
        foreach (string s in words)
        {
            // Append current word into line
            string temp = line + " " + s;

            // If line length is bigger than lineLength
            if (temp.Length > lineLength)
            {

                // Append current line into result
                result += line + "\n";
                // Remain word append into new line
                line = s;
            }

            // Append current word into line
            else
            {
                line = temp;
            }
        }

        // Append last line into result  
        result += line;

        // Remove first " " char
        return result.Substring(1, result.Length - 1);
    }
}
