/*
 * Represents an FTL project directory that owns its project-variables file and a collection of
 * programs, and tracks whether any of them has loaded content. Programs are changed through the
 * Add, Remove and Clear methods, because FTLPrograms is exposed read-only. The project keeps its
 * IsContentDataInitialized flag in step by watching the variables file and each program for
 * changes to their own flag. Those subscriptions move as the file is replaced and as programs
 * enter or leave the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zallevia.Robotics.FTLFileSystem
{
    public partial class FTLProject : FTLFileBase
    {
        private FTLFile _ftlProjectVariables;
        private readonly AdvancedObservableCollection<FTLProgram> _ftlPrograms;

        public string                  AssociatedRobotName { get; }
        public IReadOnlyList<FTLProgram>  FTLPrograms { get { return _ftlPrograms; } }

        public FTLFile FTLProjectVariables
        {
            get { return _ftlProjectVariables; }
            set
            {
                // As in FTLProgram, the old file is unhooked before the new one is hooked, so only
                // the current file can update the project's flag.
                if (_ftlProjectVariables != null && _ftlProjectVariables.Equals(value))
                {
                    return;
                }
                if (_ftlProjectVariables != null)
                {
                    _ftlProjectVariables.PropertyChanged -= FtlProjectVariablesOnPropertyChanged;
                }

                _ftlProjectVariables = value;

                if (_ftlProjectVariables != null)
                {
                    _ftlProjectVariables.PropertyChanged += FtlProjectVariablesOnPropertyChanged;
                }

                OnPropertyChanged("FTLProjectVariables");

                IsContentDataInitialized = GetIsContentDataInitialized();
            }
        }

        public void AddPrograms(IEnumerable<FTLProgram> programsToAdd)
        {
            _ftlPrograms.Add(programsToAdd);
        }

        public void AddProgram(FTLProgram  programToAdd ) { _ftlPrograms.Add(programToAdd); }

        public void RemovePrograms(IEnumerable<FTLProgram> programsToRemove)
        {
            _ftlPrograms.Remove(programsToRemove);
        }

        public void RemoveProgram(FTLProgram  programToRemove) { _ftlPrograms.Remove(programToRemove); }

        public void ClearPrograms()
        {
            _ftlPrograms.Clear();
        }

        private void FtlProjectVariablesOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes on the file, such as Content or Size, leave the flag alone.
            if (e.PropertyName == "IsContentDataInitialized")
            {
                IsContentDataInitialized = GetIsContentDataInitialized();
            }
        }

        private void FtlProgramsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Old items are unhooked before new ones are hooked, so a replace event moves the
            // handler from the removed program to the added one.
            if (e.OldItems != null)
            {
                foreach (var notifyPropertyChangedObservableItem in e.OldItems.OfType<INotifyPropertyChanged>())
                {
                    notifyPropertyChangedObservableItem.PropertyChanged -= ProgramOnPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (var notifyPropertyChangedObservableItem in e.NewItems.OfType<INotifyPropertyChanged>())
                {
                    notifyPropertyChangedObservableItem.PropertyChanged += ProgramOnPropertyChanged;
                }
            }
            IsContentDataInitialized = GetIsContentDataInitialized();
        }

        private void ProgramOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsContentDataInitialized")
            {
                IsContentDataInitialized = GetIsContentDataInitialized();
            }
        }

        private bool GetIsContentDataInitialized()
        {
            // The project variables are checked first: when they are initialized the result is
            // true without scanning the programs. Otherwise the result is true if any program is
            // initialized, and false for an empty collection.
            return FTLProjectVariables != null && FTLProjectVariables.IsContentDataInitialized ? true : _ftlPrograms.Any(p => p.IsContentDataInitialized);
        }
    }
}
