/*
 * Renders a searchable, paged table of source items and a modal dialog that edits one item at a
 * time through a form built by a caller-supplied factory. Use returns a component node whose state
 * instance keeps the edited form, the Add flag, the dialog texts and the search filter across
 * renders. The caller's Args record supplies data access, rendering and optional disable, delete
 * and create behaviour, and it is checked on every render. Dialog buttons run commands through
 * CommandAction: OnError writes the message into the dialog, and OnSuccess closes it. After a
 * successful Add, OnSuccess can reopen the new record using an ID read from the apply command.
 */
using ALBELOR.MQ;
using ALBELOR.MUI.Components;
using ALBELOR.UI.React;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace ALBELOR.MUI.Form
{
   /// <summary>
   /// TID is constrained to struct so that default(TID) can serve as the "no ID" value in
   /// IDToKeepOpen.
   /// </summary>
   public class EditListComponent<TSource, TEdit, TID> where TEdit : Form<TSource>
      where TID : struct
   {
      //---------------------------------------------------------------------
      private readonly BoolEditField ShowDeleted = new(Value: static () => false);
      /// <summary>
      /// A non-null value is what opens the modal, because DOM.Modal receives CurrentlyEdited !=
      /// null as its visibility flag. Setting it to null closes the dialog.
      /// </summary>
      private TEdit? CurrentlyEdited;
      /// <summary>
      /// True only from Add until the dialog closes or switches to another item. While true,
      /// CanButtonDisplay hides the delete, reverse-deletion, disable and enable buttons, and the
      /// apply path reads GetID.
      /// </summary>
      private bool IsNew;
      /// <summary>
      /// Supplies the caption, the apply label and the exception text. It switches between the Add
      /// and Edit variants as the dialog changes mode.
      /// </summary>
      private ModalTexts ModalTexts = ModalTexts.Add;

      /// <summary>
      /// Stored when Add is clicked so that OnSuccess, which cannot see args, can still reopen the
      /// created record. It is reset when SetCurrentForm switches the dialog to another item.
      /// </summary>
      private CreateParams? _CreateParams;
      /// <summary>
      /// Set in GetApplyOnClick before the command runs. OnSuccess reads it and then resets it.
      /// </summary>
      private TID IDToKeepOpen;
      /// <summary>
      /// Cached result of splitting SearchFilter, so a render does not split the text again for
      /// every item.
      /// </summary>
      private string[] SearchFilterParts = [];
      private Func<TSource, TEdit>? CreateEditObj;

      private string _SearchFilter = string.Empty;
      private string SearchFilter
      {
         get => _SearchFilter;
         set
         {
            _SearchFilter = value;
            // Splitting on spaces and dropping empty entries turns "  ann  ber " into ["ann",
            // "ber"]. An empty or all-space filter gives an empty array, which turns filtering
            // off.
            SearchFilterParts = _SearchFilter.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
         }
      }

      // ---------------------------------------------------------------------
      private bool MatchesFilter(TSource item, Func<TSource, string[]> getFilterMatchStrings) => !SearchFilterParts.Any()
            || SearchFilterParts.All(query => CultureInfo.InvariantCulture.CompareInfo.IndexOf(string.Join(", ", getFilterMatchStrings(item)), query, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) > -1);
      //---------------------------------------------------------------------
      public record struct RenderArgs(TEdit Form, Action<TSource> SetCurrentForm);
      //---------------------------------------------------------------------
      public record Args
      {
         /// <summary>
         /// Passes null for the filter, apply, disable, delete and create options. IsClosable,
         /// AdditionalCaption and LeftAlignedButtons are set only through init.
         /// </summary>
         public Args(Func<int> getCount,
                         Func<IEnumerable<TSource>> getCollection,
                         Func<RenderArgs, VNode> renderEdit,
                         Func<TSource, TEdit> createEditObject,
                         params TableComponent<TSource>.BaseColumn[] columns) : this(getCount, getCollection, renderEdit, null, null, null, null, null, createEditObject, columns)
         { }

         public Args(Func<int> getCount,
                         Func<IEnumerable<TSource>> getCollection,
                         Func<RenderArgs, VNode> renderEdit,
                         Func<TSource, string[]>? getFilterMatchStrings,
                         Func<TEdit, ICommand>? applyChanges,
                         DisableParams? disable,
                         DeleteParams? delete,
                         CreateParams? create,
                         Func<TSource, TEdit> createEditObject,
                         params TableComponent<TSource>.BaseColumn[] columns)
         {
            GetCount = getCount;
            GetCollection = getCollection;
            RenderEdit = renderEdit;
            GetFilterMatchStrings = getFilterMatchStrings;
            ApplyChanges = applyChanges;
            Disable = disable;
            Delete = delete;
            Create = create;
            CreateEditObject = createEditObject;
            Columns = columns;
         }

         public Func<int> GetCount { get; init; }
         public Func<IEnumerable<TSource>> GetCollection { get; init; }
         public Func<RenderArgs, VNode> RenderEdit { get; init; }
         public Func<TSource, string[]>? GetFilterMatchStrings { get; init; }
         public Func<TEdit, ICommand>? ApplyChanges { get; init; }
         public DisableParams? Disable { get; init; }
         public DeleteParams? Delete { get; init; }
         public CreateParams? Create { get; init; }
         public Func<TSource, TEdit> CreateEditObject { get; init; }
         public bool IsClosable { get; init; }
         public Func<TSource, string>? AdditionalCaption { get; init; }
         public TableComponent<TSource>.BaseColumn[] Columns { get; init; }
         public Func<TEdit, VNode[]>? LeftAlignedButtons { get; init; }

         /// <summary>
         /// Use calls this on each render, so a bad combination throws during rendering rather than
         /// when a button is clicked. The create rules exist because the reopen flow in
         /// GetApplyOnClick and OnSuccess calls GetID and OpenID.
         /// </summary>
         public void CheckArgs()
         {
            if (RenderEdit == null)
            {
               throw new ArgumentException($"{nameof(RenderEdit)} cannot be null");
            }

            if (CreateEditObject == null)
            {
               throw new ArgumentException($"{nameof(CreateEditObject)} cannot be null");
            }

            if (Disable != null)
            {
               // The three delegates are boxed into an object array so that a single null check
               // covers all of them.
               if (new object?[] { Disable.IsDisabled, Disable.Disable, Disable.Enable }.Any(o => o == null))
               {
                  throw new ArgumentException($"if {nameof(Disable)} is not null, none of the tuple elements can be null");
               }
            }

            if (Delete != null)
            {
               if (Delete.Delete == null)
               {
                  throw new ArgumentException($"if {nameof(Delete)} is not null, you have to specify {nameof(Delete.Delete)}");
               }

               // The reverse-deletion button is shown only for items that IsDeleted reports as
               // deleted, so it cannot work without IsDeleted.
               if (Delete.ReverseDeletion != null && Delete.IsDeleted == null)
               {
                  throw new ArgumentException($"if {nameof(Delete.ReverseDeletion)} is set, {nameof(Delete.IsDeleted)} cannot be null");
               }
            }

            if (Create != null)
            {
               if (Create.KeepOpenAfterCreation && Create.OpenID == null)
               {
                  throw new ArgumentException($"if {nameof(Create)} is not null and {nameof(Create.KeepOpenAfterCreation)} is set to true, {nameof(Create.OpenID)} cannot be null");
               }

               if (Create.KeepOpenAfterCreation && Create.GetID == null)
               {
                  throw new ArgumentException($"if {nameof(Create)} is not null and {nameof(Create.KeepOpenAfterCreation)} is set to true, {nameof(Create.GetID)} cannot be null");
               }
            }
         }
      }
      //---------------------------------------------------------------------
      public record DisableParams(Func<TEdit, bool> IsDisabled, Func<TEdit, ICommand> Disable, Func<TEdit, ICommand> Enable);
      //---------------------------------------------------------------------
      public record DeleteParams(Func<TSource, bool> IsDeleted, Func<TEdit, string, ICommand> Delete, Func<TEdit, ICommand>? ReverseDeletion);
      //---------------------------------------------------------------------
      public record CreateParams(Func<TEdit> CreateNewEditObject, bool KeepOpenAfterCreation = false, Func<ICommand, TID>? GetID = null, Func<TID, TSource>? OpenID = null);
      //---------------------------------------------------------------------
      public static VNode Use(Args args) => new ComponentNode<EditListComponent<TSource, TEdit, TID>>(state =>
      {
         // The entries in modalButtons may be null, because each Render helper returns null when
         // its button should be hidden. The first button clears IsNew before calling OnSuccess,
         // which keeps OnSuccess from reopening a record.
         args.CheckArgs();

         VNode[] modalButtons =
         [
            DOM.Button(T.Cancel, DOM.ButtonType.OutlinePrimary, () => { state.IsNew = false; state.OnSuccess(); }),
            RenderDeleteButton(state, args.Delete),
            RenderReverseDeletionButton(state, args.Delete),
            RenderDisableButton(state, args.Disable),
            RenderEnableButton(state, args.Disable),
            RenderApplyButton(state, args.ApplyChanges, args.Delete),
         ];



         // Deleted items are hidden only when IsDeleted exists and the checkbox is unchecked.
         var hideDeleted = args.Delete?.IsDeleted != null && !state.ShowDeleted.Value;
         var collection = hideDeleted ? args.GetCollection().Where(s => !args.Delete!.IsDeleted(s)) : args.GetCollection();

         // Filtering only happens when the caller supplies match strings and the filter has parts.
         // Otherwise the collection is paged with the count from GetCount, so that count should
         // agree with the collection, or with its own count while deleted items are left out.
         TSource[]? collectionFiltered = null;
         if (args.GetFilterMatchStrings != null && state.SearchFilterParts.Any())
         {
            // The filtered items are collected into an array so that its Length can serve as the
            // table's total count.
            collectionFiltered = [.. collection.Where(item => state.MatchesFilter(item, args.GetFilterMatchStrings))];
         }

         return
         DOM.Div(BasicStyles.Section,
         [
            DOM.Row(BasicStyles.AlignItemsBaseline,
            [
               args.Create == null ? null : DOM.Button(T.Add, DOM.ButtonType.Primary, () =>
               {
                  // Add opens an empty form from CreateNewEditObject and records the create
                  // options and the factory that OnSuccess needs to reopen the record later.
                  state.CurrentlyEdited = args.Create.CreateNewEditObject();
                  state.IsNew = true;
                  state._CreateParams = args.Create;
                  state.CreateEditObj = args.CreateEditObject;
                  state.ModalTexts = ModalTexts.Add;
               }),
               RenderFilterInput(state),
               args.Delete?.IsDeleted == null ? null : DOM.CheckBox(T.ShowDeleted, () => state.ShowDeleted.Value, b => state.ShowDeleted.Value = b),
            ]),
            DOM.Modal((state.CurrentlyEdited != null),
                        state.ModalTexts.Caption,
                        () => state.CurrentlyEdited == null ? null : args.RenderEdit(new(state.CurrentlyEdited, newEl =>
                        {
                           // Switching to another item through RenderArgs always leaves Add mode
                           // and clears the stored create options, so closing afterwards never
                           // reopens a record.
                           state.CurrentlyEdited = args.CreateEditObject(newEl);
                           state.IsNew = false;
                           state._CreateParams = default;
                           state.CreateEditObj = default;
                           state.ModalTexts = ModalTexts.Edit;
                           if (args.AdditionalCaption != null)
                           {
                              // When AdditionalCaption is given, the Edit caption is replaced with
                              // text built from the item. The other Edit texts are kept.
                              state.ModalTexts = state.ModalTexts with { Caption = T.Edit2(args.AdditionalCaption(newEl)) };
                           }
                        })),
                        modalButtons,
                        state.CurrentlyEdited?.NumberOfErrors > 0 ?  string.Join(", ", state.CurrentlyEdited.Errors) : state.ModalTexts.Exception,
                        DOM.ModalSize.ExtraLarge,
                        !args.IsClosable
                           ? null
                           : () => state.CurrentlyEdited = null,
                        args.LeftAlignedButtons?.Invoke(state.CurrentlyEdited)),
            collectionFiltered != null
               ? TableComponent<TSource>.UsePaginated(collectionFiltered, args.Columns, collectionFiltered.Length, 20, item =>
               {
                  // Clicking a row opens that item in edit mode. _CreateParams is left as it is,
                  // but IsNew being false already stops the reopen in OnSuccess.
                  state.CurrentlyEdited = args.CreateEditObject(item);
                  state.IsNew = false;
                  state.ModalTexts = ModalTexts.Edit;
                  if (args.AdditionalCaption != null)
                  {
                     state.ModalTexts = state.ModalTexts with { Caption = T.Edit2(args.AdditionalCaption(item)) };
                  }
               })
               : TableComponent<TSource>.UsePaginated(collection, args.Columns, hideDeleted ? collection.Count() : args.GetCount(), 20, item =>
               {
                  state.CurrentlyEdited = args.CreateEditObject(item);
                  state.IsNew = false;
                  state.ModalTexts = ModalTexts.Edit;
                  if (args.AdditionalCaption != null)
                  {
                     state.ModalTexts = state.ModalTexts with { Caption = T.Edit2(args.AdditionalCaption(item)) };
                  }
               })
         ]);
      });

      /// <summary>
      /// The input writes straight into SearchFilter, which also rebuilds SearchFilterParts for the
      /// next render.
      /// </summary>
      private static VNode RenderFilterInput(EditListComponent<TSource, TEdit, TID> state) =>
         DOM.InputField(T.Search, state.SearchFilter, s => state.SearchFilter = s).WithNotify();
      //---------------------------------------------------------------------
      private static VNode? RenderDisableButton(EditListComponent<TSource, TEdit, TID> state, DisableParams? disable) => (!state.CanButtonDisplay(disable, state.CurrentlyEdited) || disable.IsDisabled(state.CurrentlyEdited))
         ? null
         : DOM.Button(T.Disable, DOM.ButtonType.Attention, () => state.GetOnClick(disable.Disable));
      //---------------------------------------------------------------------
      private static VNode? RenderEnableButton(EditListComponent<TSource, TEdit, TID> state, DisableParams? disable) => (!state.CanButtonDisplay(disable, state.CurrentlyEdited) || !disable.IsDisabled(state.CurrentlyEdited))
         ? null
         : DOM.Button(T.Enable, DOM.ButtonType.Attention, () => state.GetOnClick(disable.Enable));
      //---------------------------------------------------------------------
      private static VNode? RenderDeleteButton(EditListComponent<TSource, TEdit, TID> state, DeleteParams? delete) => !state.CanButtonDisplay(delete, state.CurrentlyEdited) || (delete.IsDeleted?.Invoke(state.CurrentlyEdited.Entry) == true)
         ? null
         : DeletionConfirmationComponent.Use(reason => delete.Delete(state.CurrentlyEdited, reason), additionalAction: state.OnSuccess);

      //---------------------------------------------------------------------
      private static VNode? RenderReverseDeletionButton(EditListComponent<TSource, TEdit, TID> state, DeleteParams? delete) => !state.CanButtonDisplay(delete, state.CurrentlyEdited) || (delete.ReverseDeletion == null || delete.IsDeleted?.Invoke(state.CurrentlyEdited.Entry) != true)
         ? null
         : DOM.Button(T.ReverseDeletion, DOM.ButtonType.OutlineDanger, () => state.GetOnClick(delete.ReverseDeletion));

      //---------------------------------------------------------------------
      private static VNode? RenderApplyButton(EditListComponent<TSource, TEdit, TID> state, Func<TEdit, ICommand>? applyChanges, DeleteParams? delete) => applyChanges == null || (state.CurrentlyEdited != default && delete?.IsDeleted?.Invoke(state.CurrentlyEdited.Entry) == true)
         ? null
         : DOM.Button(state.ModalTexts.Apply, DOM.ButtonType.Primary, onClick: () => state.GetApplyOnClick(applyChanges), isEnabled: state.CurrentlyEdited?.NumberOfErrors == 0 && state.CurrentlyEdited?.NumberOfChanges > 0);

      /// <summary>
      /// Shared gate for the record-level buttons. It returns false when the feature was not
      /// configured, when the dialog holds a new item, or when nothing is open. NotNullWhen lets
      /// the render helpers use both arguments after a true result. Disable and Enable are mutually
      /// exclusive through IsDisabled. Delete shows unless the item is deleted, and reverse
      /// deletion shows only for a deleted item. Apply hides for a deleted item and is enabled only
      /// with zero errors and at least one change.
      /// </summary>
      private bool CanButtonDisplay([NotNullWhen(true)] object? mandatoryRecord, [NotNullWhen(true)] TEdit? currentlyEdited)
      {
         if (mandatoryRecord == null)
         {
            return false;
         }

         if (IsNew)
         {
            return false;
         }

         return currentlyEdited != null;
      }

      /// <summary>
      /// The command is built from the current form when the click is handled, not when the button
      /// is rendered.
      /// </summary>
      private CommandAction GetOnClick(Func<TEdit, ICommand> getCommand)
      {
         if (CurrentlyEdited == null)
         {
            throw new();
         }

         // Both outcomes go to the shared handlers: failure keeps the dialog open with the
         // message, and success closes it.
         return new(getCommand(CurrentlyEdited), OnError, OnSuccess);
      }


      private CommandAction GetApplyOnClick(Func<TEdit, ICommand> getCommand)
      {
         if (CurrentlyEdited == null)
         {
            throw new();
         }

         // The command is created once so that GetID reads the same command instance that is then
         // executed.
         ICommand command = getCommand(CurrentlyEdited);

         // The ID is read from the command before it runs, so OnSuccess can reopen the record just
         // created. GetID is only used for a new record opened through Add; otherwise the ID
         // falls back to default.
         IDToKeepOpen = IsNew ? _CreateParams?.GetID?.Invoke(command) ?? default : default;
         return new(command, OnError, OnSuccess);
      }

      /// <summary>
      /// Only the exception text changes, so the dialog stays open. Form errors still take
      /// precedence in the modal's message line while NumberOfErrors is above zero.
      /// </summary>
      private void OnError(Exception e) => ModalTexts = ModalTexts with { Exception = e.Message };

      private void OnSuccess()
      {
         // Clears any earlier error so that a reopened dialog starts without one.
         ModalTexts = ModalTexts with { Exception = null };
         CurrentlyEdited = null;
         // OnSuccess also runs for Cancel, which clears IsNew first, and after a deletion. Only a
         // dialog opened through Add (IsNew) whose CreateParams has KeepOpenAfterCreation and OpenID
         // will reopen the record.
         if (IsNew && _CreateParams != null && _CreateParams.KeepOpenAfterCreation && _CreateParams.OpenID != null)
         {

            // CheckArgs guarantees GetID alongside KeepOpenAfterCreation, so IDToKeepOpen holds
            // the ID that GetID read from the apply command.
            TSource? src = _CreateParams.OpenID(IDToKeepOpen);
            IDToKeepOpen = default;

            // If the lookup returns null, the dialog stays closed, but the state below is still
            // switched to edit mode.
            if (src != null)
            {
               // Uses the factory stored at Add time. If that is null, CurrentlyEdited stays null
               // and the dialog stays closed.
               CurrentlyEdited = CreateEditObj?.Invoke(src);
            }

            // Leaving Add mode makes the reopened record show the delete and disable buttons, and
            // a later apply skips GetID.
            IsNew = false;
            ModalTexts = ModalTexts.Edit;
         }
      }
   }
}
