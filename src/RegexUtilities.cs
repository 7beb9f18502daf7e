using System;

public class RegexUtilities
{
    /// <summary>
    /// Hyper basic validation just for the purposes of giving the user benefit of doubt that they typed in a valid email
    /// </summary>
    /// <param name="email"></param>
    /// <returns></returns>
    public bool IsValidEmail(string email)
    {
        // Any string of 5 or more characters containing "@" passes. A null email throws.
        return email.Contains("@") && email.Length >= 5;
    }
}
