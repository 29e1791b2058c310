/*
 * Validation attribute that fails a DateTime lying outside CConstantHelper.c_oDateMin to
 * c_oDateMax; both bounds themselves pass, and so does a null value.
 */
using IxtaVia.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace IxtaVia.Helpers
{
    internal class DateValidationAttribute : ValidationAttribute
    {
        #region Protected override ValidationResult IsValid
        /// <summary>IsValid protected override</summary>
        protected override ValidationResult IsValid(object oValue, ValidationContext oValidationContext)
        {
            try
            {
                if (oValue != null)
                {
                    // Unboxing requires a DateTime; any other type throws and is reported through
                    // the catch with the same error message as an out-of-range date.
                    DateTime oDate = (DateTime)oValue;
                    if (oDate < CConstantHelper.c_oDateMin || oDate > CConstantHelper.c_oDateMax)
                    {
                        return (new ValidationResult(Message.IDS_ERROR_REQUIRED_GENERAL));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DateValidationAttribute - override ValidationResult IsValid - Exception => {0}", ex.Message);
                // error return
                return (new ValidationResult(Message.IDS_ERROR_REQUIRED_GENERAL));
            }
            // no error return
            return (ValidationResult.Success);
        }
        #endregion
    }
}
