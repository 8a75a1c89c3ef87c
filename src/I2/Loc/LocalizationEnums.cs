/*
 * Three localization enums: translation flags, where All is 255 and so covers every bit of a byte,
 * including 1 and 2; spreadsheet update modes; and term content types.
 */
namespace I2.Loc
{
    public enum TranslationFlag
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch = 2,
        AutoTranslated_All = 255
    }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Object
    }
}
