/*
 * Displays one product entry; tapping its image button passes that button's bound product details
 * to the edit command on the static ViewModel imported from LUMCRMFormPage.
 */
using static DorleDex.Views.LUMCRMFormPage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintItem : ContentView
    {
        public ComplaintItem()
        {
            InitializeComponent();
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The sender must be an ImageButton, and its inherited binding context is the item to
            // edit.
            ViewModel.EditProductDetailCommand.Execute((sender as Xamarin.Forms.ImageButton).BindingContext as Models.ProductDetails);
        }
    }
}
