/*
 * Reversibly scrambles text by adding to each UTF-8 byte a code, which is the previous scrambled
 * byte modulo the given modulus, and then encodes the bytes as Base64. Unscramble reverses these
 * steps. With modulus 23, "AB" (65, 66) scrambles to 65 and then 66 + 65 % 23 = 85.
 */
using UnityEngine;
using System;
using System.Text;

public class SimpleScrambler
{
    private int _modulusValue;

    public SimpleScrambler(int modulusValue)
    {
        _modulusValue = modulusValue;
    }
    
    public string Scramble(string input)
    {
        int code = 0;
        
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);

        byte[] outputBytes = new byte[inputBytes.Length];
        
        for(int i = 0; i < inputBytes.Length; i++)
        {
            byte inputByte = inputBytes[i];
            int newByte = inputByte + code;

            if(newByte > 255)
            {
                newByte -= 255;
            }

            byte outputByte = (byte)(newByte);

            outputBytes[i] = outputByte;
            code = outputByte % _modulusValue;
        }

        return Convert.ToBase64String(outputBytes);
    }

    public string Unscramble(string input)
    {
        byte[] inputBytes = System.Convert.FromBase64String(input);

        byte[] outputBytes = new byte[inputBytes.Length];

        int code = 0;
        
        for(int i = 0; i < inputBytes.Length; i++)
        {
            byte inputByte = inputBytes[i];

            int newByte = inputByte - code;

            if(newByte < 0)
            {
                newByte += 255;
            }

            byte outputByte = (byte)(newByte);

            outputBytes[i] = outputByte;

            // Uses the scrambled input byte, which equals the output byte Scramble took its code
            // from, so both directions follow the same chain of codes.
            code = inputByte % _modulusValue;
        }

        return System.Text.Encoding.UTF8.GetString(outputBytes);
    }

}
