/*
 * Defines the shared shape of rename steps: a bindable view model holding the step's display name,
 * and a UserControl base whose Rename and VerifyEntry subclasses override. The base Rename reports
 * no change, and the base VerifyEntry passes with an empty message.
 */
using WelvaTix.ReplaceMethods;
using System;
using System.Windows.Controls;

namespace WelvaTix.RenameMethods
{
    [Serializable]
    public class MethodVM : BindableClass
    {
        public string MethodName { get { return Get<string>(); } set { Set(value); } }
    }

    public class BaseRenameMethod : UserControl
    {        
        public MethodVM methodVM { get; set; }
        public ReplaceVM replaceVM { get; set; }

        public string VerifyMessage { get; set; } 

        public bool IsMethodSelected { get; set; }
        
        public BaseRenameMethod()
        {
            IsMethodSelected = true;
        }

        static public string GetMethodName()
        {
            return "Base Method";
        }

        /// <summary>
        /// Builds a new instance of the runtime type through its parameterless constructor, so
        /// settings in the current view model are not carried over.
        /// </summary>
        public BaseRenameMethod Clone()
        {
            return (BaseRenameMethod)Activator.CreateInstance(this.GetType());
        }

        public virtual bool Rename(FileEntity fileEntity)
        {
            return false;
        }

        public virtual bool VerifyEntry()
        {
            VerifyMessage = string.Empty;
            return true;
        }
    }
}
