using System.Diagnostics.CodeAnalysis; // for SuppressMessage
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System;
using System.Windows.Controls;

using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.COBie.Core.Converters;
using JALRANIX.DALTATRO.COBie.API.Services;
using System.ComponentModel;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using AutodeskMessagebox = JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using CobieResources = JALRANIX.DALTATRO.COBie.API.Localization.CobieResources;
using CommonResources = JALRANIX.DALTATRO.Common.API.Localization.CommonResources;
using Contact = JALRANIX.DALTATRO.COBie.API.DataModel.Contact;
using ContactValidator = JALRANIX.DALTATRO.COBie.API.Services.Implementation.ContactValidator;
using FieldRequirementService = JALRANIX.DALTATRO.COBie.API.Services.Implementation.FieldRequirementService;

namespace JALRANIX.DALTATRO.COBie.Core.Contacts
{
	/// <summary>
	/// Interaction logic for Wnd_Contacts.xaml
	/// </summary>
	public partial class Wnd_Contacts
	{
		private readonly JALRANIX.DALTATRO.COBie.API.DataModel.ContactDialogVM _vm;
		#region Constructor
		public Wnd_Contacts(JALRANIX.DALTATRO.COBie.API.DataModel.ContactDialogVM vm, JALRANIX.DALTATRO.COBie.API.DataModel.SettingManager settings)
		{
			if ( vm == null )
				throw new ArgumentNullException( nameof( vm ) );

			// Both converters must exist before InitializeComponent. The ItemsControls'
			// Initialized handlers run during it and bind through these fields. A null converter
			// would show every field in both lists.
			_requiredConverter = new ConvRequiredFields()
			{
				Invert = false,
				FieldRequirementService = new FieldRequirementService( settings )
			};

			_optionalConverter = new ConvRequiredFields()
			{
				Invert = true,
				FieldRequirementService = new FieldRequirementService( settings )
			};

			InitializeComponent();
			_vm = vm;
			DataContext = _vm;
			_contactValidator = new ContactValidator( new FieldRequirementService( settings ) );

			// Validation always covers the whole contact list, not only the contact being edited.
			_vm.ValidateContacts += () =>
			{
				_contactValidator.DoContactValidation( _vm.Contacts );
			};

			#region Setup commands
			_cmdNew.InputGestures.Add( new KeyGesture( Key.N, ModifierKeys.Control ) );
			_cmdSave.InputGestures.Add( new KeyGesture( Key.S, ModifierKeys.Control ) );
			_cmdCancel.InputGestures.Add( new KeyGesture( Key.Escape ) );

			var bindNew = new CommandBinding( _cmdNew, exec_New, Avail_Always );
			// Save needs edit mode and a selected contact. Save and Close is always enabled and
			// relies on SaveCurrent's result to keep the window open.
			var bindSave = new CommandBinding( _cmdSave, exec_Save, Avail_IsEditing );
			var bindSaveClose = new CommandBinding( _cmdSaveClose, exec_SaveClose, Avail_Always );
			var bindCancel = new CommandBinding( _cmdCancel, exec_Cancel, Avail_Always );

			CommandBindings.Add( bindNew );
			CommandBindings.Add( bindSave );
			CommandBindings.Add( bindSaveClose );
			CommandBindings.Add( bindCancel );

			BtnNew.Command = _cmdNew;
			BtnSave.Command = _cmdSave;
			BtnSaveClose.Command = _cmdSaveClose;
			BtnCancel.Command = _cmdCancel;
			#endregion

			// The [0] index below requires at least one contact once this step has run.
			if ( !_vm.Contacts.Any() )
			{
				//There are no contacts defined, pre-populate if possible
				_vm.CreateNewContact();
			}

			_vm.EditingContact = _vm.Contacts[ 0 ];
			// Cleared after the initial selection, so opening the dialog alone never counts as
			// unsaved work for the close warning.
			_vm.Clean();
		}
		#endregion

		#region Commands
		private readonly RoutedCommand _cmdNew = new();
		private readonly RoutedCommand _cmdSave = new();
		private readonly RoutedCommand _cmdSaveClose = new();
		private readonly RoutedCommand _cmdCancel = new();
		#endregion

		#region Command Handling Methods
		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void exec_New(object sender, ExecutedRoutedEventArgs e)
		{
			_vm.CreateNewContact();
		}
		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void exec_Save(object sender, ExecutedRoutedEventArgs e)
		{
			_vm.SaveCurrent();
		}
		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void exec_SaveClose(object sender, ExecutedRoutedEventArgs e)
		{
			//If the save fails, we don't close
			if ( !_vm.SaveCurrent() )
				return;
			// Setting DialogResult closes the window. Window_Closing skips the unsaved-changes
			// prompt because the result is true.
			DialogResult = true;
		}
		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void exec_Cancel(object sender, ExecutedRoutedEventArgs e)
		{
			// This also closes, but Window_Closing still prompts when there are unsaved changes
			// and can keep the window open.
			DialogResult = false;
		}

		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void Avail_Always(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
			// Marked handled so the availability query is not routed further up the tree.
			e.Handled = true;
		}

		// Suppression reason:
		// Sender here is a required parameter for the method, but is not used
		[SuppressMessage( "ReSharper", "UnusedParameter.Local" )]
		private void Avail_IsEditing(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = _vm.EditMode && _vm.EditingContact != null;
			e.Handled = true;
		}
		#endregion

		#region Event Delegates
		private void btn_CMSelect_Click(object sender, RoutedEventArgs e)
		{
			if ( _vm.EditingContact == null )
				return;
			_vm.GetClassification(_vm.EditingContact);
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// A successful Save and Close has already stored the changes, so no warning is needed.
			if ( DialogResult == true )
				return;
			//If there is not a dirty value, we can just close. 
			//But, we want to warn if the user wants to close with in progress data
			if ( !_vm.IsDirty )
				return;

			var result = AutodeskMessagebox.Show( CommonResources.Application_Title_CE_Short,
												  CobieResources.Warning_ContactsLoseChangesTitle,
												  CobieResources.Warning_ContactsLoseChanges,
												  AutodeskMessagebox.AutodeskMessageboxImages.Warning,
												  new System.Collections.Generic.List<AutodeskMessagebox.AutodeskMessageboxResults>
												  {
													  AutodeskMessagebox.AutodeskMessageboxResults.Ok, AutodeskMessagebox.AutodeskMessageboxResults.Cancel
												  } );

			// Only Cancel keeps the window open. Any other result lets the close proceed and drops
			// the changes.
			if ( result == AutodeskMessagebox.AutodeskMessageboxResults.Cancel )
				e.Cancel = true;
		}
		private void BtnRemove_Click(object sender, RoutedEventArgs e)
		{
			// The remove button sits in the list item template, so its DataContext is that row's
			// contact.
			if ( sender is not Button b )
				return;
			if ( b.DataContext is not Contact c )
				return;
			_vm.RemoveContact( c );
		}
		private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Every contact is revalidated when the selection moves, so the one just left shows
			// its current state.
			_contactValidator.DoContactValidation( _vm.Contacts );
		}
		#endregion

		#region Required Fields
		private readonly ConvRequiredFields _requiredConverter;
		private readonly ConvRequiredFields _optionalConverter;
		private readonly IContactValidator _contactValidator;

		private void RequiredItemsControl_OnInitialized(object sender, EventArgs e)
		{
			if ( sender is not ItemsControl ic )
				return;

			SetItemsBinding( ic, _requiredConverter );
		}

		private void OptionalItemsControl_OnInitialized(object sender, EventArgs e)
		{
			if ( sender is not ItemsControl ic )
				return;

			SetItemsBinding( ic, _optionalConverter );
		}

		/// <summary>
		/// Both lists bind the same AllFields source through opposite filters, so each field
		/// appears in exactly one of them.
		/// </summary>
		private void SetItemsBinding(ItemsControl ic,IValueConverter converter)
		{
			var b = new Binding( nameof( ContactDialogVM.AllFields ) )
			{
				Converter = converter
			};
			ic.SetBinding( ItemsControl.ItemsSourceProperty, b );
		}
		#endregion
	}
}
