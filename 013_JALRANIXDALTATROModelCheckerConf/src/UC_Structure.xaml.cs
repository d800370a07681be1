/*
 * Code-behind for a tree editor of the active check set, where headings hold sections, sections
 * hold checks and nested sub-sections, and unused checks live in their own section. Two routed
 * commands add a heading or a section; their availability depends on the view model's active set
 * and its current selection. Mouse-move, drag-enter, drag-over, drag-leave and drop handlers on
 * tree items work together: each reads the dragged object from the drag data, ValidateDrop gates
 * the move, drag-enter draws a 3-pixel top or bottom border to show where the item will land, and
 * drop rearranges the model collections and clears that border. Buttons, menu items and the check
 * preview's events all reach the shared DeleteCheck and CopyCheck helpers or hand editing to the
 * view model. Nearly every handler first checks that DataContext is a ConfiguratorVM and returns
 * quietly when it is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_Structure.xaml
    /// </summary>
    public partial class UC_Structure : UserControl
    {
        /// <summary>
        /// Per-instance commands, tied to the add-heading and add-section buttons in the
        /// constructor; they only act while this control's CommandBindings are in the route from
        /// those buttons.
        /// </summary>
        private readonly RoutedCommand _cmdAddHeading = new RoutedCommand();
        private readonly RoutedCommand _cmdAddSection = new RoutedCommand();

        /// <summary>
        /// InitializeComponent must run first, because the buttons assigned below are created by
        /// the XAML.
        /// </summary>
        public UC_Structure ( )
        {
            this.InitializeComponent( );

            // Each binding pairs an execute handler with its availability check, so the command
            // system can enable or disable the matching button from Avail_Heading and
            // Avail_Section.
            CommandBinding cb_AddHeading = new CommandBinding( _cmdAddHeading, exec_AddHeading, Avail_Heading );
            CommandBinding cb_AddSection = new CommandBinding( _cmdAddSection, exec_AddSection, Avail_Section );

            this.CommandBindings.Add( cb_AddHeading );
            this.CommandBindings.Add( cb_AddSection );

            // Assigning the commands here, rather than in markup, gives the buttons the same
            // command instances that the bindings above listen for.
            this.BtnAddHeading.Command = _cmdAddHeading;
            this.BtnAddSection.Command = _cmdAddSection;

        }

        /// <summary>
        /// Adds a new heading with a unique default name to the active check set and selects it.
        /// ActiveCheckSet is not null-checked here, since Avail_Heading keeps the command disabled
        /// while no set is active.
        /// </summary>
        private void exec_AddHeading ( object sender, ExecutedRoutedEventArgs e )
        {
            ConfiguratorVM vm = this.DataContext as ConfiguratorVM;
            if (vm == null)
            {
                return;
            }

            CheckSet currentSet = vm.ActiveCheckSet;

            // Create Valid Name
            int count = 1;
            // Tries the default name with 1, 2, 3 and so on until no heading carries it; with
            // headings formatted for 1 and 2 already present, count ends at 3. Only exact matches
            // count, so a gap is reused: with 1 and 3 taken, 2 is picked.
            while (currentSet.Headings.FirstOrDefault(x => x.HeaderValue == String.Format( MCResources.DefaultText_NewHeadingFormat, count)) != null)
            {
                count++;
            }
            Heading item = new Heading( String.Format( MCResources.DefaultText_NewHeadingFormat, count ), currentSet, "", "" );
            currentSet.Headings.Add( item );
            // Selecting the new item right after adding it puts it in focus in the tree.
            item.IsSelected = true;
        }

        /// <summary>
        /// Adds a section under the selected node. A selected heading gets a new top-level section
        /// with the default numbered name; a selected section gets a child whose name is the
        /// parent's name plus a dot and a counter.
        /// </summary>
        private void exec_AddSection ( object sender, ExecutedRoutedEventArgs e )
        {
            ConfiguratorVM vm = this.DataContext as ConfiguratorVM;

            if (vm == null)
            {
                return;
            }

            CheckSet currentSet = vm.ActiveCheckSet;

            // Avail_Section lets the command run only when the selection is a Heading or a
            // Section, so if this branch is skipped, the cast further down is expected to find a
            // Section.
            if (currentSet.SelectedObject is Heading head)
            {
                // Create Valid Name
                int count = 1;
                while (head.Sections.FirstOrDefault( x => x.Name == String.Format( MCResources.DefaultText_NewSectionFormat, count ) ) != null)
                {
                    count++;
                }
                Section newSection = new Section( head, "" ) { Name = String.Format( MCResources.DefaultText_NewSectionFormat, count ) };
                head.AddSection( newSection );
                // The parent is expanded before the new section is selected, so the new node is
                // visible in the tree.
                head.IsExpanded = true;
                newSection.IsSelected = true;
                return;
            }

            Section item = (Section)currentSet.SelectedObject;

            int counter = 1;
            // Counts up from 1 until the name is free among the direct sub-sections. For a section
            // named "2" that already holds "2.1" and "2.2", counter ends at 3 and the new child is
            // "2.3".
            while (item.SubSections.FirstOrDefault( x => x.Name == item.Name + "." + counter.ToString() ) != null)
            {
                counter++;
            }

            // The child gets the same Heading as its parent section, so every level of nesting
            // refers to the one heading at the top.
            Section newItem = new Section( item.Heading, "" ) { Name = item.Name + "." + counter.ToString() };
            item.AddSection( newItem );
            item.IsExpanded = true;
            newItem.IsSelected = true;

        }

        /// <summary>
        /// Adding a heading needs only an active check set; marking the event handled keeps the
        /// query from routing further.
        /// </summary>
        private void Avail_Heading ( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = this.DataContext is ConfiguratorVM vm && vm.ActiveCheckSet != null;
            e.Handled = true;
        }

        /// <summary>
        /// Adding a section needs a selected Heading or Section in the active set; a selected
        /// Check, or no selection, disables the command.
        /// </summary>
        private void Avail_Section ( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = this.DataContext is ConfiguratorVM vm && vm.ActiveCheckSet?.SelectedObject is Heading or Section;
            e.Handled = true;
        }

        /// <summary>
        /// Starts a move drag of the item under the mouse while the left button is held, with the
        /// item's model object (Heading, Section or Check) as the drag data. Other data contexts
        /// never start a drag.
        /// </summary>
        private void TVI_MouseMove ( object sender, MouseEventArgs e )
        {
            if (e.LeftButton != MouseButtonState.Pressed || sender is not FrameworkElement fe)
            {
                return;
            }

            if (fe.DataContext is Check || fe.DataContext is Section || fe.DataContext is Heading)
            {
                // DoDragDrop does not return until the drag operation ends, and the drop handlers
                // below receive the model object as the drag data.
                DragDrop.DoDragDrop( fe, fe.DataContext, DragDropEffects.Move );
            }
        }

        /// <summary>
        /// Sets the allowed effect while the pointer moves over an element: Move when ValidateDrop
        /// accepts the pair, None otherwise. It accepts any FrameworkElement, unlike the drop
        /// handler, which needs a TreeViewItem.
        /// </summary>
        private void TVI_DragOver ( object sender, DragEventArgs e )
        {
            if (sender is not FrameworkElement fe)
            {
                return;
            }

            object target = fe.DataContext;
            object source = null;

            // The three types are checked in order Heading, Section, Check, and each match
            // replaces the previous one, so when several types are present the last one wins. A
            // drag without any of them leaves source null, which ValidateDrop rejects.
            if (e.Data.GetDataPresent( typeof( Heading ) ))
            {
                source = e.Data.GetData( typeof( Heading ) );
            }

            if (e.Data.GetDataPresent( typeof( Section ) ))
            {
                source = e.Data.GetData( typeof( Section ) );
            }

            if (e.Data.GetDataPresent( typeof( Check ) ))
            {
                source = e.Data.GetData( typeof( Check ) );
            }


            // Marking the event handled keeps the effect set here from being replaced as the event
            // routes further.
            e.Effects = ValidateDrop( source, target ) ? DragDropEffects.Move : DragDropEffects.None;

            e.Handled = true;
        }

        /// <summary>
        /// Carries out the move after checking it again with ValidateDrop, then clears the drop
        /// border drawn by TreeViewItem_DragEnter.
        /// </summary>
        private void TVI_Drop ( object sender, DragEventArgs e )
        {
            if (sender is not TreeViewItem tiv)
            {
                return;
            }

            object target = tiv.DataContext;
            object source = null;

            if (e.Data.GetDataPresent( typeof( Heading ) ))
            {
                source = e.Data.GetData( typeof( Heading ) );
            }

            if (e.Data.GetDataPresent( typeof( Section ) ))
            {
                source = e.Data.GetData( typeof( Section ) );
            }

            if (e.Data.GetDataPresent( typeof( Check ) ))
            {
                source = e.Data.GetData( typeof( Check ) );
            }

            // A refused drop changes nothing in the model, but the border is still cleared below.
            if (ValidateDrop( source, target ))
            {
                switch (target)
                {
                    case Heading targetHeading:
                        switch (source)
                        {
                            case Heading sourceHeading:
                                {
                                    CheckSet cs = sourceHeading.CheckSet;
                                    if (cs == null)
                                    {
                                        break;
                                    }

                                    // Both indexes are taken before the move, so the dragged
                                    // heading takes the target heading's place in the same
                                    // collection. A heading without a CheckSet is left where it
                                    // is.
                                    cs.Headings.Move( sourceHeading.CheckSet.Headings.IndexOf( sourceHeading ), sourceHeading.CheckSet.Headings.IndexOf( (Heading)target ) );
                                }
                                break;
                            case Section sourceSection:
                                {
                                    // A section with no Parent sits directly in its heading's
                                    // Sections; otherwise it is in its parent section's
                                    // SubSections. It has to leave that collection before it joins
                                    // the target heading.
                                    if (sourceSection.Parent is null)
                                    {
                                        sourceSection.Heading.Sections.Remove( sourceSection );
                                    }
                                    else
                                    {
                                        sourceSection.Parent.SubSections.Remove( sourceSection );
                                    }

                                    targetHeading.IsExpanded = true;
                                    // The section becomes a top-level section at the target
                                    // heading through AddSection. ValidateDrop has already refused
                                    // a section that is top-level under this same heading.
                                    targetHeading.AddSection( sourceSection );

                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case Section targetSection:
                        switch (source)
                        {
                            case Section sourceSection:
                                // Holding Ctrl while dropping a section on a section reorders it
                                // beside the target; without Ctrl it becomes a child of the
                                // target.
                                if (Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ))
                                {
                                    // Siblings are either both top-level in the same heading or
                                    // share the same non-null Parent. For them, Move inside the
                                    // shared collection is enough and nothing else changes.
                                    if ((sourceSection.Parent is null && targetSection.Parent is null && sourceSection.Heading == targetSection.Heading) ||
                                        (sourceSection.Parent is not null && sourceSection.Parent == targetSection.Parent))
                                    {
                                        if (sourceSection.Parent is null)
                                        {
                                            sourceSection.Heading.Sections.Move( sourceSection.Heading.Sections.IndexOf( sourceSection ), sourceSection.Heading.Sections.IndexOf( targetSection ) );
                                        }
                                        else
                                        {
                                            sourceSection.Parent.SubSections.Move( sourceSection.Parent.SubSections.IndexOf( sourceSection ), sourceSection.Parent.SubSections.IndexOf( targetSection ) );
                                        }

                                        break;
                                    }

                                    // For a target in another collection, the section is first
                                    // taken out of its old collection.
                                    if (sourceSection.Parent is null)
                                    {
                                        sourceSection.Heading.Sections.Remove( sourceSection );
                                    }
                                    else
                                    {
                                        sourceSection.Parent.SubSections.Remove( sourceSection );
                                    }

                                    if (targetSection.Parent is null)
                                    {
                                        // The index is read after the removal, so the section is
                                        // inserted at the target's current position, just before
                                        // it. Its Heading and Parent are then set to match the
                                        // target's directly.
                                        targetSection.Heading.Sections.Insert( targetSection.Heading.Sections.IndexOf( targetSection ), sourceSection );
                                        sourceSection.Heading = targetSection.Heading;
                                        sourceSection.Parent = null;
                                        targetSection.Heading.IsExpanded = true;
                                        break;
                                    }

                                    // A nested target takes the target's Heading and Parent, set
                                    // by hand for the same reason as above.
                                    targetSection.Parent.SubSections.Insert( targetSection.Parent.SubSections.IndexOf( targetSection ), sourceSection );
                                    sourceSection.Heading = targetSection.Heading;
                                    sourceSection.Parent = targetSection.Parent;
                                    targetSection.Parent.IsExpanded = true;

                                    break;
                                }

                                // A plain drop (no Ctrl) nests the section under the target.
                                // ValidateDrop has already refused the case where
                                // targetSection.IsChildOf(sourceSection) reports true.
                                if (sourceSection.Parent is null)
                                {
                                    sourceSection.Heading.Sections.Remove( sourceSection );
                                }
                                else
                                {
                                    sourceSection.Parent.SubSections.Remove( sourceSection );
                                }

                                // Expanding the target afterwards shows the section that was just
                                // added as its child.
                                targetSection.AddSection( sourceSection );
                                targetSection.IsExpanded = true;

                                break;
                            case Check sourceCheck:
                                // A check dropped on a section leaves its current section and is
                                // added to the target through AddCheck.
                                sourceCheck.ParentSection.Checks.Remove( sourceCheck );
                                ((Section)target).AddCheck( sourceCheck );
                                ((Section)target).IsExpanded = true;
                                break;
                            default:
                                break;
                        }
                        break;
                    case Check targetCheck:
                        // Only a check can be dropped on a check. Within one section this is a
                        // Move to the target's index; across sections the check is inserted just
                        // before the target and its ParentSection is set by hand.
                        if (source is Check sourceCheck1)
                        {
                            if (sourceCheck1.ParentSection == targetCheck.ParentSection)
                            {
                                sourceCheck1.ParentSection.Checks.Move( sourceCheck1.ParentSection.Checks.IndexOf( sourceCheck1 ), sourceCheck1.ParentSection.Checks.IndexOf( targetCheck ) );
                            }
                            else
                            {
                                sourceCheck1.ParentSection.Checks.Remove( sourceCheck1 );
                                // The target's index is read after the removal from the other
                                // section, so the check lands just before the target in the
                                // target's section.
                                targetCheck.ParentSection.Checks.Insert( targetCheck.ParentSection.Checks.IndexOf( targetCheck ), sourceCheck1 );
                                sourceCheck1.ParentSection = targetCheck.ParentSection;
                                targetCheck.ParentSection.IsExpanded = true;
                            }
                        }
                        break;
                }
            }

            // Clearing the border here stands in for the DragLeave that a completed drop does not
            // raise on this item.
            tiv.BorderThickness = new Thickness( 0 );
            e.Handled = true;
        }

        /// <summary>
        /// Draws the landing marker when a drag enters a tree item: a 3-pixel bottom border means
        /// the item will go after or under the target, and a top border means before it. No marker
        /// is drawn when the drop is invalid or the control has no ConfiguratorVM.
        /// </summary>
        private void TreeViewItem_DragEnter ( object sender, DragEventArgs e )
        {
            if (sender is not TreeViewItem tiv || this.DataContext is not ConfiguratorVM)
            {
                return;
            }

            object target = tiv.DataContext;
            object source = null;

            if (e.Data.GetDataPresent( typeof( Heading ) ))
            {
                source = e.Data.GetData( typeof( Heading ) );
            }

            if (e.Data.GetDataPresent( typeof( Section ) ))
            {
                source = e.Data.GetData( typeof( Section ) );
            }

            if (e.Data.GetDataPresent( typeof( Check ) ))
            {
                source = e.Data.GetData( typeof( Check ) );
            }

            e.Effects = ValidateDrop( source, target ) ? DragDropEffects.Move : DragDropEffects.None;
            // The switch below follows the same cases as TVI_Drop, so the marker shows what a drop
            // at this point would do.
            if (e.Effects == DragDropEffects.Move)
            {
                switch (target)
                {
                    case Heading targetHeading:
                        switch (source)
                        {
                            case Heading sourceHeading:
                                {
                                    // The bottom border is drawn when the target comes after the
                                    // dragged heading. With source at index 0 and target at 2, 2 >
                                    // 0 gives a bottom border. If the target has no CheckSet, the
                                    // lifted comparison is false and a top border is drawn.
                                    tiv.BorderThickness = targetHeading.CheckSet?.Headings.IndexOf( targetHeading ) > targetHeading.CheckSet?.Headings.IndexOf( sourceHeading ) ?
                                    new Thickness( 0, 0, 0, 3 ) :
                                    new Thickness( 0, 3, 0, 0 );
                                }
                                break;
                            // A section dropped on a heading is added to it, so it is always shown
                            // as going below.
                            case Section:
                                tiv.BorderThickness = new Thickness( 0, 0, 0, 3 );
                                break;
                            default:
                                break;
                        }
                        break;
                    case Section targetSection:
                        switch (source)
                        {
                            case Section sourceSection:
                                // The Ctrl and sibling tests match TVI_Drop, so the marker tracks
                                // the key state at the moment the item is entered.
                                if (Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ))
                                {
                                    if ((sourceSection.Parent is null && targetSection.Parent is null && sourceSection.Heading == targetSection.Heading) ||
                                        (sourceSection.Parent is not null && sourceSection.Parent == targetSection.Parent))
                                    {
                                        // With no Parent, the ?. yields null and ?? falls back to
                                        // the heading's top-level Sections. Both indexes come from
                                        // the same collection because source and target are
                                        // siblings here.
                                        int s1 = sourceSection.Parent?.SubSections.IndexOf( sourceSection ) ?? sourceSection.Heading.Sections.IndexOf( sourceSection );
                                        int s2 = sourceSection.Parent?.SubSections.IndexOf( targetSection ) ?? sourceSection.Heading.Sections.IndexOf( targetSection );

                                        // Source 3 and target 1 gives 1 > 3 false, a top border,
                                        // since the section moves up into the target's place.
                                        tiv.BorderThickness = s2 > s1 ? new Thickness( 0, 0, 0, 3 ) : new Thickness( 0, 3, 0, 0 );
                                    }
                                    else
                                    {
                                        // A Ctrl drop from another collection inserts just before
                                        // the target, so the top border is drawn.
                                        tiv.BorderThickness = new Thickness( 0, 3, 0, 0 );
                                    }
                                }
                                else
                                {
                                    // Without Ctrl the section becomes a child of the target,
                                    // shown with a bottom border.
                                    tiv.BorderThickness = new Thickness( 0, 0, 0, 3 );
                                }

                                break;
                            case Check:
                                tiv.BorderThickness = new Thickness( 0, 0, 0, 3 );
                                break;
                            default:
                                break;
                        }
                        break;
                    case Check targetCheck1:
                        if (source is Check sourceCheck)
                        {
                            // Within one section, a dragged check below the target (higher index)
                            // gets a top border and one above it gets a bottom border. A check
                            // from another section is inserted before the target, so it gets a top
                            // border.
                            tiv.BorderThickness = sourceCheck.ParentSection == targetCheck1.ParentSection ?
                                sourceCheck.ParentSection.Checks.IndexOf( sourceCheck ) > sourceCheck.ParentSection.Checks.IndexOf( targetCheck1 ) ?
                                new Thickness( 0, 3, 0, 0 ) :
                                new Thickness( 0, 0, 0, 3 ) :
                                new Thickness( 0, 3, 0, 0 );
                        }
                        break;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Removes the marker drawn in TreeViewItem_DragEnter when the pointer leaves the item
        /// without dropping.
        /// </summary>
        private void TreeViewItem_DragLeave ( object sender, DragEventArgs e )
        {
            if (sender is not TreeViewItem tiv)
            {
                return;
            }

            tiv.BorderThickness = new Thickness( 0 );

        }

        /// <summary>
        /// Decides whether source may be dropped on target; the drag-over, drag-enter and drop
        /// handlers all depend on it. A null source or target, or any pair not listed below, gives
        /// false.
        /// </summary>
        private bool ValidateDrop ( object source, object target )
        {
            // Dropping an item on itself is never a move.
            if (source == target)
            {
                return false;
            }

            // A heading accepts any other heading, and any section not already top-level under it.
            // A section accepts a check it does not already hold, and a section unless IsChildOf
            // reports the target as lying under the source. A check accepts only another check.
            return target switch
            {
                Heading targetHeading => source switch
                {
                    Heading => true,
                    Section sourceSection1 => !targetHeading.Sections.Contains( sourceSection1 ),
                    _ => false
                },
                Section targetSection =>
                                                                                    source switch
                                                                                    {
                                                                                        Check sourceCheck1 => !targetSection.Checks.Contains( sourceCheck1 ),
                                                                                        Section sourceSection1 => !targetSection.IsChildOf( sourceSection1 ),
                                                                                        _ => false
                                                                                    },
                Check targetCheck => source is Check,
                _ => false
            };
        }

        /// <summary>
        /// Duplicates the check bound to the clicked element within its own section.
        /// </summary>
        private void btn_Duplicate_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not FrameworkElement fe ||
                fe.DataContext is not Check ck)
            {
                return;
            }
            CopyCheck( ck );
        }

        /// <summary>
        /// Deletes whatever the clicked button is bound to. Headings and sections ask for
        /// confirmation first and hand their checks to the view model's move-to-unused methods;
        /// checks go through DeleteCheck, which has its own confirmation.
        /// </summary>
        private void BtnRemove_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not FrameworkElement btn || this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            switch (btn.DataContext)
            {
                case Heading head:
                    {
                        // Only an OK answer continues; any other result leaves the heading in
                        // place.
                        if (AutodeskMessagebox.Show( CommonResources.Application_Title_MC_Short,
                               MCResources.Warning_DeleteHeadingTitle,
                               MCResources.Warning_DeleteHeadingText,
                               AutodeskMessagebox.AutodeskMessageboxImages.Question,
                               [AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel],
                               AutodeskMessagebox.AutodeskMessageboxResults.Cancel,
                               AutodeskMessagebox.AutodeskMessageboxResults.Cancel ) == AutodeskMessagebox.AutodeskMessageboxResults.OK)
                        {
                            // The checks are handed over while the heading is still in
                            // ActiveCheckSet.Headings, and only then is the heading removed.
                            vm.MoveHeadingChecksToUnused( head );
                            vm.ActiveCheckSet.Headings.Remove( head );
                        }
                        break;
                    }

                case Section sec:
                    {
                        if (AutodeskMessagebox.Show( CommonResources.Application_Title_MC_Short,
                               MCResources.Warning_DeleteSectionTitle,
                               MCResources.Warning_DeleteSectionText,
                               AutodeskMessagebox.AutodeskMessageboxImages.Question,
                               [AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel],
                               AutodeskMessagebox.AutodeskMessageboxResults.Cancel,
                               AutodeskMessagebox.AutodeskMessageboxResults.Cancel ) == AutodeskMessagebox.AutodeskMessageboxResults.OK)
                        {
                            // After its checks are moved, the section is taken out of whichever
                            // collection holds it: its heading's Sections when it has no Parent,
                            // or its Parent's SubSections otherwise.
                            vm.MoveSectionChecksToUnused( sec );
                            if (sec.Parent is null)
                            {
                                sec.Heading.Sections.Remove( sec );
                            }
                            else
                            {
                                sec.Parent.SubSections.Remove( sec );
                            }
                        }
                        break;
                    }
                case Check ck:
                    DeleteCheck( ck );
                    break;
            }
        }

        /// <summary>
        /// Delete button on an entry in the unused-checks list; DeleteCheck spots that the check is
        /// already unused and offers to remove it for good.
        /// </summary>
        private void BtnRemoveCheckUnused_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not Button btn || btn.DataContext is not Check checkToRemove)
            {
                return;
            }

            DeleteCheck( checkToRemove );
        }

        /// <summary>
        /// Edit button on a check; the view model carries out the edit.
        /// </summary>
        private void BtnEditCheck_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not Button btn || btn.DataContext is not Check check || this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            vm.EditCheck( check );

        }

        /// <summary>
        /// Expands every node of the active check set. The sender must be a MenuItem.
        /// </summary>
        private void MiExpandAll_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not MenuItem || this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            vm.ActiveCheckSet.SetGlobalExpansion( true );
        }

        private void MiCollapseAll_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not MenuItem || this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            vm.ActiveCheckSet.SetGlobalExpansion( false );
        }

        /// <summary>
        /// Expands only the clicked heading or section and what is below it; any other data context
        /// does nothing.
        /// </summary>
        private void MiExpandBranch_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not MenuItem mi)
            {
                return;
            }

            switch (mi.DataContext)
            {
                case Heading head:
                    head.SetBranchExpandState( true );
                    break;
                case Section sect:
                    sect.SetBranchExpandState( true );
                    break;
                default:
                    return;
            }
        }

        private void MiCollapseBranch_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not MenuItem mi)
            {
                return;
            }

            switch (mi.DataContext)
            {
                case Heading head:
                    head.SetBranchExpandState( false );
                    break;
                case Section sect:
                    sect.SetBranchExpandState( false );
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Selects the item under a right-click, so the context menu acts on that item and not on
        /// the previous selection. Marking the event handled keeps enclosing tree items from also
        /// taking it.
        /// </summary>
        private void TVI_MouseRightButtonDown ( object sender, MouseButtonEventArgs e )
        {
            if (sender is not TreeViewItem tvi)
            {
                return;
            }

            tvi.IsSelected = true;
            e.Handled = true;
        }

        /// <summary>
        /// Context-menu edit; like BtnEditCheck_Click, but it accepts any FrameworkElement as
        /// sender.
        /// </summary>
        private void MiEditCheck_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not FrameworkElement fw ||
                fw.DataContext is not Check ck ||
                this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }
            vm.EditCheck( ck );
        }

        /// <summary>
        /// Context-menu copy, sharing CopyCheck with the duplicate button and the preview control.
        /// </summary>
        private void MiCopyCheck_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not FrameworkElement fw ||
                fw.DataContext is not Check ck)
            {
                return;
            }

            CopyCheck( ck );
        }

        /// <summary>
        /// Context-menu delete; the sender must be a MenuItem whose DataContext is a Check.
        /// </summary>
        private void MiDeleteCheck_Click ( object sender, RoutedEventArgs e )
        {
            if (sender is not MenuItem mi ||
                mi.DataContext is not Check ck)
            {
                return;
            }

            DeleteCheck( ck );

        }

        /// <summary>
        /// Two-stage delete shared by every delete entry point. A check already in the active set's
        /// UnusedSection is removed entirely after confirmation; any other check, after a different
        /// confirmation, is moved into UnusedSection.
        /// </summary>
        private void DeleteCheck ( Check ck )
        {
            if (this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            // Whether the check is unused is decided by its membership in UnusedSection.Checks,
            // not by looking at its ParentSection.
            if (vm.ActiveCheckSet.UnusedSection.Checks.Contains( ck ))
            {
                // Remove it entirely
                if (AutodeskMessagebox.Show( CommonResources.Application_Title_MC_Short,
                    MCResources.Warning_DeleteCheckTitle,
                    MCResources.Warning_DeleteCheckText,
                    AutodeskMessagebox.AutodeskMessageboxImages.Question,
                    [AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel],
                    AutodeskMessagebox.AutodeskMessageboxResults.Cancel,
                    AutodeskMessagebox.AutodeskMessageboxResults.Cancel ) == AutodeskMessagebox.AutodeskMessageboxResults.OK)
                {
                    // After a confirmed removal, a check with no ParentSection is left as it is,
                    // because the null-conditional skips the call.
                    ck.ParentSection?.Checks.Remove( ck );
                }
            }
            else
            {
                // Move it to the Unused Checks
                if (AutodeskMessagebox.Show( CommonResources.Application_Title_MC_Short,
                         MCResources.Warning_DeleteCheckTitle,
                         MCResources.Warning_MakeCheckUnusedText,
                         AutodeskMessagebox.AutodeskMessageboxImages.Question,
                         [AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel],
                         AutodeskMessagebox.AutodeskMessageboxResults.Cancel,
                         AutodeskMessagebox.AutodeskMessageboxResults.Cancel ) != AutodeskMessagebox.AutodeskMessageboxResults.OK
                         || ck.ParentSection == null)
                {
                    // A cancelled prompt, or a check without a ParentSection, leaves here before
                    // NotifySelectionChanged is raised. The removal branch above raises it even
                    // when cancelled.
                    return;
                }

                // The check leaves its section before AddCheck puts it into UnusedSection, so it
                // is held in only one of them.
                ck.ParentSection.Checks.Remove( ck );
                vm.ActiveCheckSet.UnusedSection.AddCheck( ck );

            }
            vm.ActiveCheckSet.NotifySelectionChanged();
        }

        /// <summary>
        /// Adds a clone of the check to the same section, named with the copied-check format from
        /// the check's bare name and the first counter from 1 up that no sibling uses yet.
        /// </summary>
        private void CopyCheck ( Check ck )
        {
            // The clone is made in the original's CheckSet, but it is only added to the tree at
            // the end, after its name is settled.
            Check newCopy = ck.Clone( ck.CheckSet, true );
            int i = 1;

            // HACK - stops spamming _Copy 1 _Copy 1 _Copy 1 ...

            Regex containsCopy = new(@".+_Copy [0-9]+");

            // A name that already looks like a copy is cut back at its last underscore, so copying
            // "Walls_Copy 2" builds on "Walls" and not on the whole name. The regex is not
            // anchored, so a "_Copy n" anywhere after the first character counts.
            string bareName = ck.Name;
            if (containsCopy.IsMatch( ck.Name ))
            {
                bareName = ck.Name.Substring( 0, ck.Name.LastIndexOf( '_' ) );
            }

            // Stops at the first free counter. If the format's results for 1 and 2 already exist
            // among the section's checks, the copy gets the one for 3.
            while (true)
            {
                string newName = String.Format( MCResources.DefaultText_CopiedCheckFormat, bareName, i );
                if (ck.ParentSection.Checks.FirstOrDefault( x => x.Name == newName ) is null)
                {
                    newCopy.Name = newName;
                    break;
                }
                i++;
            }

            // The name check above looks only at checks in this section, so the name is unique
            // within the section, not across the whole set.
            ck.ParentSection.AddCheck( newCopy );
        }

        /// <summary>
        /// Handles the preview control's edit request for the check it shows, the same way as the
        /// edit button.
        /// </summary>
        private void UC_CheckPreview_EditCheck ( UC_CheckPreview sender )
        {
            if (sender.DataContext is not Check ck ||
                this.DataContext is not ConfiguratorVM vm)
            {
                return;
            }

            vm.EditCheck( ck );
        }

        /// <summary>
        /// Handles the preview control's delete request through the shared DeleteCheck.
        /// </summary>
        private void UC_CheckPreview_DeleteCheck ( UC_CheckPreview sender )
        {
            if (sender.DataContext is not Check ck)
            {
                return;
            }
            DeleteCheck( ck );
        }

        /// <summary>
        /// Handles the preview control's copy request through the shared CopyCheck.
        /// </summary>
        private void UC_CheckPreview_CopyCheck ( UC_CheckPreview sender )
        {
            if (sender.DataContext is not Check ck)
            {
                return;
            }
            CopyCheck( ck );
        }
    }
}
