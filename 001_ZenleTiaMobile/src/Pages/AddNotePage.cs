/*
 * Shows a note form for one upload task. It wraps the task in an AddNoteViewModel, binds the note
 * text and image between the view model and the controls, and adds a Done toolbar item on Android
 * or iOS. Done and the hardware back button run the view model's Done and Cancel commands. Once
 * either flag turns true, the page pops the detail page's navigation stack on the main thread.
 */
using System;
using System.Reactive.Disposables;
using ReactiveUI;
using System.Reactive.Linq;
using ZenleTia.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading;
using FFImageLoading.Forms;
using FormsPlugin.Iconize;
using ZenleTia.To.Models.Request;
using ZenleTia.Mobile.Helpers;

namespace ZenleTia.Mobile.Pages
{
	public partial class AddNotePage : ContentPage, IViewFor<AddNoteViewModel>
	{
		public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
			propertyName: "ViewModel",
			returnType: typeof(AddNoteViewModel),
			declaringType: typeof(AddNotePage),
			defaultValue: default(AddNoteViewModel),
			defaultBindingMode: BindingMode.OneWay);

		public AddNotePage(UploadTaskView uploadTaskView)
		{
			InitializeComponent();

			// This must be set before SetupBindings and SetupRxSubscribers, which read ViewModel
			// when they wire up.
			ViewModel = new AddNoteViewModel(uploadTaskView);
			
			SetupBindings();
			SetupRxSubscribers();

			if(Device.OS == TargetPlatform.Android)
				this.ToolbarItems.Add(new ToolbarItem(
					"Done", string.Empty, () => OnDoneClick(null, null), ToolbarItemOrder.Default));
			else if(Device.OS == TargetPlatform.iOS)
				this.ToolbarItems.Add(new IconToolbarItem
					{ 
						Icon = "fa-check",
						Command = new Command(() => OnDoneClick(null, null))
					});
		}

		void SetupBindings()
		{
			this.Bind(ViewModel, vm => vm.NoteText, v => v.Note.Text);
            this.Bind(ViewModel, vm => vm.Image, v => v.Image.Source);
		}

		void SetupRxSubscribers()
		{
            // Where drops false, so the starting state, with both flags false, triggers nothing.
            this.WhenAnyValue(x => x.ViewModel.IsDone, x => x.ViewModel.IsCancelled, (x, y) => x || y)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(x => x)
                .Subscribe(async _ => await App.CurrentAsMasterDetailPage.Detail.Navigation.PopAsync());
		}

		public AddNoteViewModel ViewModel
		{
			get { return (AddNoteViewModel)GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}

		object IViewFor.ViewModel
		{
			get { return ViewModel; }
			set { ViewModel = (AddNoteViewModel)value; }
		}

		void OnDoneClick(object sender, EventArgs e)
		{
			// The error handler is empty, so an exception from Done is absorbed here rather than
			// raised.
			this.ViewModel.Done.Execute().Subscribe(_ => { }, ex => { });
		}

		protected override bool OnBackButtonPressed()
		{
			this.ViewModel.Cancel.Execute().Subscribe(_ => { }, ex => { });
			return base.OnBackButtonPressed();
		}
	}
}
