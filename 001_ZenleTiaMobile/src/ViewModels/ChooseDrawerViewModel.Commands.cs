/*
 * Wires three ReactiveUI commands of the view model to handlers and properties of the same class:
 * each command's results, errors and busy flag go to their own member. Besides running when
 * invoked, Search also runs on every non-null change of SearchQuery.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;
using ZenleTia.Mobile.Helpers;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.ViewModels
{
    /// <summary>
    /// The commands that search the drawers, refresh the search and build the upload task of the
    /// chosen drawer.
    /// </summary>
    public partial class ChooseDrawerViewModel
    {
        private void SetupSearchCommand()
        {
            // The command takes the query string as its parameter and emits the list of drawers
            // found, which Search_OnExecute then receives.
            Search = ReactiveCommand.CreateFromObservable<string, List<DrawerView>>(Search_OnExecuteAsync);
            Search.Subscribe(Search_OnExecute);
            Search.ThrownExceptions.Subscribe(Search_OnExecuteFailure);

            // ToProperty keeps IsLoading equal to IsExecuting, so it is true while a search runs.
            // The ThrownExceptions subscribed here belong to the property helper, not to the
            // command.
            Search.IsExecuting.ToProperty(this, x => x.IsLoading, out _isLoading).ThrownExceptions.Subscribe(Search_ExceptionHandler);

            // What is typed in the search bar searches again.
            this.WhenAnyValue(x => x.SearchQuery)
                .Where(x => x != null)
                .InvokeCommand(Search);
        }

        private void SetupRefreshSearchCommand()
        {
            RefreshSearch = ReactiveCommand.CreateFromObservable<object, List<DrawerView>>(RefreshSearch_OnExecuteAsync);
            RefreshSearch.Subscribe(RefreshSearch_OnExecute);
            RefreshSearch.ThrownExceptions.Subscribe(RefreshSearch_OnExecuteFailure);

            // IsRefreshing follows RefreshSearch alone, apart from IsLoading, so a refresh and a
            // search each drive their own busy flag.
            RefreshSearch.IsExecuting.ToProperty(this, x => x.IsRefreshing, out _isRefreshing).ThrownExceptions.Subscribe(RefreshSearch_ExceptionHandler);
        }

        private void SetupUploadCommand()
        {
            // The command takes a Task parameter and produces an UploadTaskView from
            // getRecentDrawer, which ToProperty then exposes as UploadTaskView.
            Upload = ReactiveCommand.CreateFromTask<Task, UploadTaskView>(getRecentDrawer);

            Upload.ToProperty(this, x => x.UploadTaskView, out _uploadTaskView).ThrownExceptions.Subscribe(ex =>
            {
            });

            Upload.ThrownExceptions.Subscribe(ex =>
            {
            });
        }
    }
}
