/*
 * Adds data-annotation validation to a view model base and reports the results through
 * INotifyDataErrorInfo. PropertySet stores a value, raises the property change, clears that
 * property's recorded errors, then validates the new value and records the first failure message.
 * ValidateInput runs the same check over the public instance properties declared on the runtime
 * type. Recorded errors live in one dictionary keyed by property name, and each add or removal
 * raises ErrorsChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IxtaVia.ViewModels
{
    public class CViewModelInputBase : CViewModelBase, INotifyDataErrorInfo
    {
        #region INotifyDataErrorInfo Members
        public event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        public bool ValidateInput()
        {
            bool bValidate = true;
            try
            {
                // DeclaredOnly skips inherited properties, so HasErrors and any property defined
                // in a base class are never checked here.
                System.Reflection.PropertyInfo[] oProperties = GetType().GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                foreach (System.Reflection.PropertyInfo oPropertyInfo in oProperties) {
                    // GetErrors yields null both for a valid property and when the lookup throws,
                    // so both cases count as passing.
                    IEnumerable<ValidationResult> oErrors = (IEnumerable<ValidationResult>)GetErrors(oPropertyInfo.Name);
                    if ((oErrors != null) && (oErrors.Count() > 0)) {
                        ValidationResult oVresult = oErrors.First();
                        // Only the first message per property is recorded. Earlier entries are not
                        // cleared first, and ErrorAdd skips a message already listed.
                        ErrorAdd(oVresult.ErrorMessage, oPropertyInfo.Name);
                        bValidate = false;
                    }
                }
            }
            catch (Exception) { }
            return bValidate;
        }
        /// <summary>
        /// Validates on demand through reflection instead of reading m_oErrors, so it reports
        /// current attribute failures even when nothing was recorded.
        /// </summary>
        public IEnumerable GetErrors(string strPropertyName)
        {
            try
            {
                // A blank name returns null, so no object-level errors are reported.
                if (string.IsNullOrWhiteSpace(strPropertyName))
                    return null;
                var vResults = new List<ValidationResult>(1);
                bool isValid = Validator.TryValidateProperty(GetType().GetRuntimeProperty(strPropertyName).GetValue(this),
                                                            new ValidationContext(this, null, null) { MemberName = strPropertyName }, vResults);
                if (!isValid)
                    return vResults;
            }
            catch (Exception) { }
            return null;
        }
        public bool HasErrors 
        { 
            get 
            { 
                // Reads only the recorded dictionary, so a property that was never set or checked
                // by ValidateInput does not count.
                return m_oErrors.Count > 0; 
            } 
        }
        #endregion
        
        protected override bool PropertySet<T>(ref T oStorage, T oValue, [CallerMemberName] string strPropertyName = null)
        {
            try
            {
                // Setting an equal value returns false and raises no change, clear or validation.
                if (object.Equals(oStorage, oValue))
                    return false;

                oStorage = oValue;
                PropertyChangedRaise(strPropertyName);
                // Clearing before validating means a now-valid value leaves no entry.
                // ErrorsChanged still fires if an entry existed.
                ErrorsRemove(strPropertyName);
                var vResults = new List<ValidationResult>(1);
                // Validates the stored value directly rather than reading the property back.
                bool isValid = Validator.TryValidateProperty(oStorage, new ValidationContext(this, null, null) { MemberName = strPropertyName }, vResults);
                if (!isValid)
                {
                    ValidationResult oVresult = vResults.First();
                    ErrorAdd(oVresult.ErrorMessage, strPropertyName);
                }
                return true;
            }
            catch(Exception) { }
            // An exception after assignment returns false even though the storage may already hold
            // the new value.
            return false;
        }
        protected void ErrorAdd(string strError, [CallerMemberName] string strPropertyName = null)
        {
            try
            {
                if (m_oErrors.ContainsKey(strPropertyName) == false)
                {
                    m_oErrors.Add(strPropertyName, new List<string>());
                }
                // A message already listed for the field is not listed again.
                if (!m_oErrors[strPropertyName].Contains(strError))
                {
                    m_oErrors[strPropertyName].Add(strError);
                    ErrorsChangedRaise(strPropertyName);
                }
            }
            catch (Exception) { }
        }
        protected void ErrorsRemove(string strPropertyName)
        {
            try
            {
                if (m_oErrors.ContainsKey(strPropertyName))
                {
                    m_oErrors.Remove(strPropertyName);
                    ErrorsChangedRaise(strPropertyName);
                }
            }
            catch (Exception) { }
        }
        protected bool ErrorCheck(string strPropertyName)
        {
            try
            {
                return m_oErrors.ContainsKey(strPropertyName);
            }
            catch (Exception) { }
            return false;
        }
        private void ErrorsChangedRaise(string strPropertyName)
        {
            try
            {
                if (ErrorsChanged != null)
                    ErrorsChanged(this, new DataErrorsChangedEventArgs(strPropertyName));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A property with no key has no recorded error. ErrorsRemove drops the whole list at once.
        /// </summary>
        private Dictionary<string, List<string>> m_oErrors = new Dictionary<string, List<string>>();
    }
}
