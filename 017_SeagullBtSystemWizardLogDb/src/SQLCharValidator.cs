/*
 * Checks a proposed SQL name character by character, then for forbidden doubled sequences. A
 * localized message for the first problem found is kept in ErrorMessage.
 */
using System;

using Seagull.BtSystem.BtStringResources;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem.Wizard.LogDb
{
 public class SqlCharValidator : ITextValidator
 {
  #region Public Properties
  public string ErrorMessage
  {
   get
   {
    return _errorMsg;
   }
  }
  #endregion Public Properties

  #region Public Methods

  // returns true if the sql name is valid
  public bool Validate(string curText)
  {
   // Both are reset on every call so ErrorMessage reflects only the latest input; an empty string
   // passes, and a null one throws on Length.
   _errorMsg = string.Empty;
   _invalidPair = string.Empty;
   for (int i = 0; i < curText.Length; i++)
   {
    if(!IsValidSqlChar(curText[i]))
    {
     if(i == 0)
     {
      _errorMsg = String.Format(BtStrings.IDS_DB_INVALIDFIRSTCHAR, curText[i]);
     }
     else
     {
      _errorMsg = String.Format(BtStrings.IDS_DB_INVALIDCHAR, curText[i]);
     }
     return false;
    }
   }
   if(HasInvalidPair(curText))
   {
    _errorMsg = String.Format(BtStrings.IDS_DB_INVALIDCHARSEQUENCE, _invalidPair);
    return false;
   }
   return true;  
  }
  #endregion Public Methods

  public bool IsValidSqlChar(char ch)
  {
   if(char.IsLetter(ch) || char.IsNumber(ch) || IsValidSpecialChar(ch))
   {
    return true;
   }
   return false;
  }
  public bool IsValidSpecialChar(char ch)
  {
   // The backslash is refused even when the shared special-character list contains it.
   if(DatabaseNameValidator.ValidSpecialChars.Contains(ch.ToString()) && ch != '\\')
   {
    return true;
   }
   return false;
  }

  public bool HasInvalidPair(string curText)
  {
   // Pairs are checked in listed order and the first match is reported, so "a##__" reports "__".
   foreach(string pair in _InvalidPairs)
   {
    if(curText.Contains(pair))
    {
     _invalidPair = pair;
     return true;
    }
   }
   return false;
  }

  #region Private Data
  private static string[] _InvalidPairs = new string[]{"@@", "__", "##"};
  private string _errorMsg;
  private string _invalidPair;
  #endregion Private Data
 }
}
