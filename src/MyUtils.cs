/*
 * Converts between numbers and a short form. Digits are grouped in threes and shown with three
 * decimals plus a letter suffix for the group: A for thousands, B for millions, on to Y, then AA,
 * AB and so on. StringToDouble reads that form back, mapping the letters to the same exponents the
 * formatters produce.
 */
using UnityEngine;
using System;
using System.Text;

public class MyUtils : MonoBehaviour
{
    /// <summary>
    /// Groups digits by three and adds a letter suffix: 12345 becomes "12.345A". Values below 1000
    /// are shown as whole numbers.
    /// </summary>
    public static string DoubleToString(double value)
    {
        if(value < 1000)
        {
            return ((int)value).ToString();
        }
        string valueStr = value.ToString();
        // Large doubles can print in exponent form, such as 1.5E+20. expValue then comes from the
        // digits after the plus sign, and the mantissa from the text before the E.
        int expIndex = valueStr.IndexOf('+');
        int expValue;
        double doubleValue;

        if (expIndex != -1)//Science
        {
            expValue = int.Parse(valueStr.Substring(expIndex + 1));
            doubleValue = double.Parse(valueStr.Substring(0, expIndex -1));
        }
        else
        {
            expIndex = valueStr.IndexOf('.');
            // With a fraction, the digits before the point set the exponent: 1500.25 has its point
            // at index 4, giving 3 and "1.500A".
            if(expIndex > 1)
            {
                expValue = expIndex - 1;
            }
            else
            {
                expValue = valueStr.Length-1;
            }
            doubleValue = value / Math.Pow(10, expValue);
        }

        int asciiOffset = expValue / 3;
        int remain = expValue % 3;
        // 1.5E+20 gives asciiOffset 6 and remain 2, so the mantissa becomes 150 and the text
        // "150.000F".
        if(remain > 0)
        {
            doubleValue *= Math.Pow(10, remain);
        }
        StringBuilder sb = new StringBuilder();
        sb.Append(doubleValue.ToString("F3"));
        
        //check A~/
        if(asciiOffset > 0)
        {
            int charValue = asciiOffset / 26;
            int modValue = asciiOffset % 26;
            // Offsets 1 to 25 map to the single letters A to Y, offset 26 gives "AA" and offset 27
            // gives "AB".
            if(charValue > 0)
            {
                sb.Append((char)(charValue + 64));
                sb.Append((char)(modValue + 65));
            }
            else
            {
                sb.Append((char)(modValue + 64));
            }
        }
        return sb.ToString();
    }

    public static double StringToDouble(string value)
    {
        int firstLetterIndex = -1;
        value = value.ToUpper();
        int length = value.Length;
        for (int i = 0; i < length; i++)
        {
            char charValue = value[i];
            if (charValue >= 'A' && charValue <= 'Z')//지수표기가 아닌 알파벳 앞자리만 구한다.
            {
                firstLetterIndex = i;
                break;
            }
        }

        double d = 0;
        // When the first letter is at index 0, or there is no letter, the whole text is parsed. If
        // that parse fails, the result is 0.
        if (firstLetterIndex > 0)
        {
            double.TryParse(value.Substring(0, firstLetterIndex), out d);

            int exp;
            if(firstLetterIndex + 1 < value.Length)
            {
                exp = (value[firstLetterIndex] - 64) * 26 - 1 + value[firstLetterIndex + 1] - 64;
            }
            else
            {
                exp = value[firstLetterIndex] - 64;
            }
            d *= Math.Pow(10.0, 3 * exp);
        }
        else
        {
            double.TryParse(value, out d);
        }
        return d;
    }

    public static string IntToString(int value)
    {
        if(value < 1000)
        {
            return value.ToString();
        }
        string valueStr = value.ToString();

        // The digit count minus one is the exponent: 2000000000 has 10 digits, giving 9, offset 3
        // and "2.000C". So int values only reach C.
        int expIndex = valueStr.Length - 1;
        double doubleValue = value / Math.Pow(10, expIndex);
        
        int asciiOffset = expIndex / 3;
        int remain = expIndex % 3;
        if (remain > 0)
        {
            doubleValue *= Math.Pow(10, remain);
        }
        StringBuilder sb = new StringBuilder();
        sb.Append(doubleValue.ToString("F3"));

        //check A~/
        if (asciiOffset > 0)
        {
            int charValue = asciiOffset / 26;
            int modValue = asciiOffset % 26;
            if (charValue > 0)
            {
                sb.Append((char)(charValue + 64));
                sb.Append((char)(modValue + 65));
            }
            else
            {
                sb.Append((char)(modValue + 64));
            }
        }
        return sb.ToString();
    }
}
