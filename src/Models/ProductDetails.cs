/*
 * Holds one product line that the dealer fills in on the complaint form, together with the outcome
 * of sending it. Every setter goes through SetProperty, so bound controls update when a field
 * changes, and setting an equal value raises nothing. Besides the group, item, defects and
 * quantities, it keeps each picked photo and warranty document both as a MediaFile and as a name
 * and path. After submission it holds this product's service result, SMS result and complaint
 * number.
 */
using System;
using System.Collections.ObjectModel;
using DorleDex.Helpers;
using Plugin.Media.Abstractions;

namespace DorleDex.Models
{
    /// <summary>
    /// One product of the complaint form. ProductId tells products apart when one is edited.
    /// </summary>
    public class ProductDetails : ObservableObject
    {
        /// <summary>
        /// Created once per instance and read-only, so it stays the same while the other fields are
        /// edited; two products with equal fields still have different ids.
        /// </summary>
        public string ProductId { get; } = Guid.NewGuid().ToString();

        private ProductGroup _ProductGroup;
        public ProductGroup ProductGroup { get => _ProductGroup; set => SetProperty(ref _ProductGroup, value); }

        private ItemCode _ItemCode;
        public ItemCode ItemCode { get => _ItemCode; set => SetProperty(ref _ItemCode, value); }

        /// <summary>
        /// Starts as an empty collection rather than null, so defects can be added at once. Adding
        /// or removing a defect changes the collection, not this property, so PropertyChanged for
        /// NatureOfComplaint fires only when the whole collection is replaced.
        /// </summary>
        private ObservableCollection<Defect> _NatureOfComplaint = new ObservableCollection<Defect>();
        public ObservableCollection<Defect> NatureOfComplaint { get => _NatureOfComplaint; set => SetProperty(ref _NatureOfComplaint, value); }

        /// <summary>
        /// Quantities are held as the entered text, not as numbers.
        /// </summary>
        private string _PurchasedQuantity;
        public string PurchasedQuantity { get => _PurchasedQuantity; set => SetProperty(ref _PurchasedQuantity, value); }

        private string _DefectiveQuantity;
        public string DefectiveQuantity { get => _DefectiveQuantity; set => SetProperty(ref _DefectiveQuantity, value); }

        private string _ReportedProblem;
        public string ReportedProblem { get => _ReportedProblem; set => SetProperty(ref _ReportedProblem, value); }

        private string _Warranty;
        public string Warranty { get => _Warranty; set => SetProperty(ref _Warranty, value); }

        private WarrantyYears _WarrantyYears;
        public WarrantyYears WarrantyYears { get => _WarrantyYears; set => SetProperty(ref _WarrantyYears, value); }

        private string _AnyOtherRemark;
        public string AnyOtherRemark { get => _AnyOtherRemark; set => SetProperty(ref _AnyOtherRemark, value); }

        private string _FileNameOfDefectiveProduct;
        public string FileNameOfDefectiveProduct { get => _FileNameOfDefectiveProduct; set => SetProperty(ref _FileNameOfDefectiveProduct, value); }

        private string _FilePathOfDefectiveProduct;
        public string FilePathOfDefectiveProduct { get => _FilePathOfDefectiveProduct; set => SetProperty(ref _FilePathOfDefectiveProduct, value); }

        /// <summary>
        /// The name, path and MediaFile of each document are separate properties, so they stay in
        /// step only if the caller sets all three.
        /// </summary>
        private MediaFile _MediaFileForDefectiveProduct;
        public MediaFile MediaFileForDefectiveProduct { get => _MediaFileForDefectiveProduct; set => SetProperty(ref _MediaFileForDefectiveProduct, value); }

        private string _FileNameOfWarrantyDocument;
        public string FileNameOfWarrantyDocument { get => _FileNameOfWarrantyDocument; set => SetProperty(ref _FileNameOfWarrantyDocument, value); }

        private string _FilePathOfWarrantyDocument;
        public string FilePathOfWarrantyDocument { get => _FilePathOfWarrantyDocument; set => SetProperty(ref _FilePathOfWarrantyDocument, value); }

        private MediaFile _MediaFileForWarranty;
        public MediaFile MediaFileForWarranty { get => _MediaFileForWarranty; set => SetProperty(ref _MediaFileForWarranty, value); }

        /// <summary>
        /// These results start as false, false and null until submission sets them.
        /// </summary>
        private bool _IsWebServiceCallSuccessful;
        public bool IsWebServiceCallSuccessful { get => _IsWebServiceCallSuccessful; set => SetProperty(ref _IsWebServiceCallSuccessful, value); }

        private bool _IsSMSSentSuccessful;
        public bool IsSMSSentSuccessful { get => _IsSMSSentSuccessful; set => SetProperty(ref _IsSMSSentSuccessful, value); }

        /// <summary>
        /// Set for each product, so a form with several products ends with several complaint
        /// numbers.
        /// </summary>
        private string _GeneratedComplaintId;
        public string GeneratedComplaintId { get => _GeneratedComplaintId; set => SetProperty(ref _GeneratedComplaintId, value); }
    }
}
