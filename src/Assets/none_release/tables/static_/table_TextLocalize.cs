/*
 * Declares a row pairing a localisation TextKey with its Text.
 */
using System;

[Serializable]
public class table_TextLocalize_Info : table_object_base
{
    public string TextKey;
    public string Text;
}
