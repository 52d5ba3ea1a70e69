/*
 * Saves arrays and Vector3 values in Unity PlayerPrefs by joining the elements into one string
 * with a separator and splitting it apart again on read. Bools, ints and floats use '|', strings
 * use '\n' or a separator the caller passes. Setters return false for an empty array or when
 * PlayerPrefs.SetString throws, and true otherwise. Getters return an empty array for a missing
 * key, while the overloads with defaults build an array of the requested size filled with the
 * default value.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsExtend {
    #region Vector3存储
    /// <summary>
    /// Stored as three floats, e.g. (1, 2, 3) becomes "1|2|3".
    /// </summary>
    public static bool SetVector3(string key, Vector3 vector){
        return SetFloatArray(key, new float[] {vector.x, vector.y, vector.z});
    }

    public static Vector3 GetVector3(string key){
        float[] tempArray = GetFloatArray(key);
        // Fewer than three values, a missing key included, gives Vector3.zero; extra values are
        // ignored.
        if(tempArray.Length < 3){
            return Vector3.zero;
        }
        return new Vector3(tempArray[0], tempArray[1], tempArray[2]);
    }
    #endregion

    #region bool数组存储
    public static bool SetBoolArray(string key, params bool[] boolArray){
        // Empty arrays are refused and nothing is written.
        if(boolArray.Length == 0){
            return false;
        }

        StringBuilder sb = new StringBuilder();
        // Separators go only between items, e.g. [true, false] becomes "True|False".
        for(int i = 0; i < boolArray.Length - 1; i++){
            sb.Append(boolArray[i]).Append("|");
        }
        sb.Append(boolArray[boolArray.Length - 1]);

        try{
            PlayerPrefs.SetString(key, sb.ToString());
        }catch(Exception){
            return false;
        }
        return true;
    }

    public static bool[] GetBoolArray(string key){
        if(PlayerPrefs.HasKey(key)){
            string[] stringArray = PlayerPrefs.GetString(key).Split('|');
            bool[] boolArray = new bool[stringArray.Length];

            for(int i = 0; i < stringArray.Length; i++){
                // Each piece must parse as True or False; Convert throws otherwise and nothing
                // here catches it.
                boolArray[i] = Convert.ToBoolean(stringArray[i]);
            }
            return boolArray;
        }
        return new bool[0];
    }

    /// <summary>
    /// The default applies only when the key is absent; a stored array comes back with its own
    /// length, not defaultSize.
    /// </summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize){
        if(PlayerPrefs.HasKey(key)){
            return GetBoolArray(key);
        }
        else{
            bool[] boolArray = new bool[defaultSize];
            for(int i = 0; i < defaultSize; i++){
                boolArray[i] = defaultValue;
            }
            return boolArray;
        }
    }
    #endregion

    #region int数组存储
    public static bool SetIntArray(string key, params int[] intArray){
        if(intArray.Length == 0){
            return false;
        }

        StringBuilder sb = new StringBuilder();
        // E.g. [3, 10, 7] becomes "3|10|7"; on read Convert.ToInt32 throws on any piece that is
        // not an integer.
        for(int i = 0; i < intArray.Length - 1; i++){
            sb.Append(intArray[i]).Append("|");
        }
        sb.Append(intArray[intArray.Length - 1]);

        try{
            PlayerPrefs.SetString(key, sb.ToString());
        }catch(Exception){
            return false;
        }
        return true;
    }

    public static int[] GetIntArray(string key){
        if(PlayerPrefs.HasKey(key)){
            string[] stringArray = PlayerPrefs.GetString(key).Split('|');
            int[] intArray = new int[stringArray.Length];

            for(int i = 0; i < stringArray.Length; i++){
                intArray[i] = Convert.ToInt32(stringArray[i]);
            }
            return intArray;
        }
        return new int[0];
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize){
        if(PlayerPrefs.HasKey(key)){
            return GetIntArray(key);
        }
        else{
            int[] intArray = new int[defaultSize];
            for(int i = 0; i < defaultSize; i++){
                intArray[i] = defaultValue;
            }
            return intArray;
        }
    }
    #endregion

    #region float数组存储
    public static bool SetFloatArray(string key, params float[] floatArray){
        if(floatArray.Length == 0){
            return false;
        }

        // Append and Convert.ToSingle both use the current culture's number format for the text.
        StringBuilder sb = new StringBuilder();
        for(int i = 0; i < floatArray.Length - 1; i++){
            sb.Append(floatArray[i]).Append("|");
        }
        sb.Append(floatArray[floatArray.Length - 1]);

        try{
            PlayerPrefs.SetString(key, sb.ToString());
        }catch(Exception){
            return false;
        }
        return true;
    }

    public static float[] GetFloatArray(string key){
        if(PlayerPrefs.HasKey(key)){
            string[] stringArray = PlayerPrefs.GetString(key).Split('|');
            float[] floatArray = new float[stringArray.Length];

            for(int i = 0; i < stringArray.Length; i++){
                floatArray[i] = Convert.ToSingle(stringArray[i]);
            }
            return floatArray;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize){
        if(PlayerPrefs.HasKey(key)){
            return GetFloatArray(key);
        }
        else{
            float[] floatArray = new float[defaultSize];
            for(int i = 0; i < defaultSize; i++){
                floatArray[i] = defaultValue;
            }
            return floatArray;
        }
    }
    #endregion

    #region string数组存储
    /// <summary>
    /// Strings that themselves contain the separator split into more elements when read back.
    /// </summary>
    public static bool SetStringArray(string key, char separator, params string[] stringArray){
        if(stringArray.Length == 0){
            return false;
        }

        try{
            PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
        }catch(Exception){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses '\n', matching the GetStringArray overloads that take no separator.
    /// </summary>
    public static bool SetStringArray(string key, params string[] stringArray){
        if(!SetStringArray(key, '\n', stringArray)){
            return false;
        }
        return true;
    }

    public static string[] GetStringArray(string key, char separator){
        if(PlayerPrefs.HasKey(key)){
            // No conversion is done, so empty elements come back as "".
            return PlayerPrefs.GetString(key).Split(separator);
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key){
        if(PlayerPrefs.HasKey(key)){
            return PlayerPrefs.GetString(key).Split('\n');
        }
        return new string[0];
    }

    /// <summary>
    /// As with the other typed getters, the default applies only when the key is missing.
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize){
        if(PlayerPrefs.HasKey(key)){
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else{
            string[] stringArray = new string[defaultSize];
            for(int i = 0; i < defaultSize; i++){
                stringArray[i] = defaultValue;
            }
            return stringArray;
        }
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize){
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
    #endregion
}
