/*
 * Gives the rest of the program static entry points for suppliers and their child lists. Each one
 * passes its arguments unchanged to the same-named method of the matching DB class and returns
 * that result. No manager validates, caches or keeps state, so rules such as Supplier.Validate are
 * not applied on this path.
 */
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Dal;

namespace Selvinix.Systems.Bll
{
    using Supplier = Selvinix.Systems.BusinessEntities.Supplier;

    public static class SupplierManager
    {
        /// <summary>
        /// An empty criteria has a null name, which the data layer turns into the pattern "%%", so
        /// every supplier with a name is returned, ordered by name.
        /// </summary>
        public static SupplierCollection GetList() => SupplierDB.GetList(new SupplierCriteria());
        public static SupplierCollection GetList(SupplierCriteria criteria) => SupplierDB.GetList(criteria);
        /// <summary>
        /// Null when no supplier has this id.
        /// </summary>
        public static Supplier GetItem(int id) => SupplierDB.GetItem(id);
        /// <summary>Saves the supplier with its children and returns its id.</summary>
        public static int Save(Supplier supplier) => SupplierDB.Save(supplier);
        /// <summary>
        /// Only the supplier's mId is used.
        /// </summary>
        public static void Delete(Supplier supplier) => SupplierDB.Delete(supplier);
    }

    public static class SupplierAddressesDetailManager
    {
        public static SupplierAddressesDetailCollection GetList(SupplierAddressesDetailCriteria criteria) => SupplierAddressesDetailDB.GetList(criteria);
    }

    public static class SupplierAccreditationManager
    {
        public static SupplierAccreditation GetItem(int id) => SupplierAccreditationDB.GetItem(id);
        /// <summary>The accreditations of the supplier, newest first.</summary>
        public static SupplierAccreditationCollection GetList(int supplierId) => SupplierAccreditationDB.GetList(supplierId);
    }

    public static class SupplierAccreditationDetailManager
    {
        public static SupplierAccreditationDetailCollection GetList(SupplierAccreditationDetailCriteria criteria) => SupplierAccreditationDetailDB.GetList(criteria);
    }

    public static class SupplierCategoryDetailManager
    {
        public static SupplierCategoryDetailCollection GetList(SupplierCategoryDetailCriteria criteria) => SupplierCategoryDetailDB.GetList(criteria);
    }
}
