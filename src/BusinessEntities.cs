/*
 * Data classes for a supplier, its addresses, its accreditations with their rated criteria, and
 * category criteria. Each has a List subclass, and lists read by one key have a criteria class
 * holding that key. The data layer maps them by name: column X is read into and written from
 * property mX. Renaming a property therefore stops its column being read and can make a save of
 * that table throw. A Supplier carries its child lists plus lists of removed rows, and one save
 * applies them together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selvinix.Systems.Validation;

namespace Selvinix.Systems.BusinessEntities
{
    /// <summary>
    /// A supplier of the master file. The child collections travel with a save; a null
    /// collection leaves the stored rows as they are.
    /// </summary>
    public class Supplier
    {
        /// <summary>
        /// 0 marks a supplier not yet stored: a save inserts it and returns the new id; any other
        /// value updates the row with that id.
        /// </summary>
        public int mId { get; set; }
        public string mName { get; set; }
        public string mAddress { get; set; }
        public string mTin { get; set; }
        public string mContactNo { get; set; }
        public string mSalesPerson { get; set; }
        public bool mVatRegistered { get; set; }
        public decimal mVatRate { get; set; }
        public decimal mWithholdingTax { get; set; }
        public string mBusinessStyle { get; set; }
        public bool mPost { get; set; }
        public int mUserId { get; set; }
        public string mUserFullName { get; set; }
        public string mEmail { get; set; }
        /// <summary>
        /// Browsable(false) keeps a member out of property grids and automatically generated grid
        /// columns; the other marked members are hidden the same way.
        /// </summary>
        [Browsable(false)] public string mTermsAndConditions { get; set; }
        public string mFaxNo { get; set; }
        public int mAtcCodeId { get; set; }
        public int mTypeOfIndustryId { get; set; }
        public int mBankId { get; set; }
        public string mAccountNo { get; set; }
        public string mPayableTo { get; set; }
        public int mPaymentTerms { get; set; }
        public int mPaymentType { get; set; }
        public bool mCheckIfIndividual { get; set; }
        public string mIndiFirstname { get; set; }
        public string mIndiLastname { get; set; }
        public string mIndiMiddlename { get; set; }
        /// <summary>The latest accreditation of the supplier, 0 when it has none.</summary>
        [Browsable(false)] public int mSupplierAccreditationId { get; set; }
        /// <summary>
        /// On save each row is inserted when its mId is 0, else updated, and its mSupplierId is
        /// replaced by the saved supplier's id.
        /// </summary>
        [Browsable(false)] public SupplierAddressesDetailCollection mSupplierAddressesDetailCollection { get; set; }
        /// <summary>
        /// Rows here are deleted on save by mId, but only if they belong to the saved supplier.
        /// </summary>
        [Browsable(false)] public SupplierAddressesDetailCollection mDeletedSupplierAddressesDetailCollection { get; set; }
        [Browsable(false)] public SupplierAccreditationCollection mSupplierAccreditationCollection { get; set; }
        [Browsable(false)] public SupplierAccreditationDetailCollection mSupplierAccreditationDetailCollection { get; set; }
        /// <summary>
        /// These rows are not deleted on save; they get Disable set to 1, which hides them from
        /// later reads of the criteria.
        /// </summary>
        [Browsable(false)] public SupplierAccreditationDetailCollection mDeletedSupplierAccreditationDetailCollection { get; set; }
        /// <summary>
        /// One instance per supplier, emptied and refilled by each Validate call.
        /// </summary>
        [Browsable(false)] public BrokenRulesCollection BrokenRules { get; } = new BrokenRulesCollection();

        /// <summary>
        /// Checks the rules of a supplier; false leaves the broken ones in BrokenRules.
        /// </summary>
        public bool Validate()
        {
            // Cleared first so a rule broken on an earlier call does not stay reported after the
            // name is corrected.
            BrokenRules.Clear();
            // Whitespace-only text counts as blank; the name is the only rule checked.
            if (string.IsNullOrWhiteSpace(mName))
                BrokenRules.Add(new BrokenRule("mName", "      •  Supplier name must not be blank"));
            return BrokenRules.Count == 0;
        }
    }

    /// <summary>
    /// The data layer finds Supplier as this class's base type argument, so this and the other
    /// collections must stay direct List subclasses.
    /// </summary>
    public class SupplierCollection : List<Supplier> { }

    public class SupplierCriteria
    {
        /// <summary>Part of the name; empty or null matches every supplier.</summary>
        public string mName { get; set; }
    }

    public class SupplierAddressesDetail
    {
        public int mId { get; set; }
        public int mSupplierId { get; set; }
        public string mLotNo { get; set; }
        public string mStreet { get; set; }
        public string mSubdivision { get; set; }
        public string mBarangay { get; set; }
        public string mCity { get; set; }
        public string mProvince { get; set; }
        public string mZipCode { get; set; }
        public string mCountry { get; set; }
        public string mContactAddress { get; set; }
        public string mEmail { get; set; }
        public bool mIsDefault { get; set; }
    }

    public class SupplierAddressesDetailCollection : List<SupplierAddressesDetail> { }

    public class SupplierAddressesDetailCriteria
    {
        public int mSupplierId { get; set; }
    }

    /// <summary>
    /// An accreditation of a supplier; the names and the category are read with it, the ids
    /// are what is saved.
    /// </summary>
    public class SupplierAccreditation
    {
        [Browsable(false)] public int mId { get; set; }
        [Browsable(false)] public int mSupplierId { get; set; }
        public DateTime mDate { get; set; }
        public string mSupplierCategoryName { get; set; }
        public string mMaterial { get; set; }
        public string mStatus { get; set; }
        public string mPreparedByName { get; set; }
        public string mCheckedByName { get; set; }
        public string mApprovedByName { get; set; }
        public string mRemarks { get; set; }
        [Browsable(false)] public int mSupplierCategoryId { get; set; }
        [Browsable(false)] public int mPreparedById { get; set; }
        [Browsable(false)] public int mCheckedById { get; set; }
        [Browsable(false)] public int mApprovedById { get; set; }
    }

    public class SupplierAccreditationCollection : List<SupplierAccreditation> { }

    /// <summary>A rate given to one criterion of the category; a disabled one no longer counts.</summary>
    public class SupplierAccreditationDetail
    {
        public int mId { get; set; }
        public int mSupplierId { get; set; }
        public int mSupplierCategoryDetailId { get; set; }
        public string mCriteriaName { get; set; }
        public int mCriteriaPercent { get; set; }
        public int mRate { get; set; }
        /// <summary>
        /// Only ever read back as false, since the list query skips disabled rows.
        /// </summary>
        public bool mDisable { get; set; }
    }

    public class SupplierAccreditationDetailCollection : List<SupplierAccreditationDetail> { }

    public class SupplierAccreditationDetailCriteria
    {
        public int mSupplierId { get; set; }
    }

    /// <summary>A criterion of a supplier category, with the rate typed against it.</summary>
    public class SupplierCategoryDetail
    {
        public int mSupplierCategoryDetailId { get; set; }
        public string mCriteriaName { get; set; }
        public int mCriteriaPercent { get; set; }
        public int mRate { get; set; }
    }

    public class SupplierCategoryDetailCollection : List<SupplierCategoryDetail> { }

    public class SupplierCategoryDetailCriteria
    {
        public int mSupplierCategoryId { get; set; }
    }
}
