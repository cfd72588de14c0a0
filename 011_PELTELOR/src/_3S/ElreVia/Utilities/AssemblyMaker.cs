/*
 * Collects diagnostic messages, each pairing a severity with text, and compares assembly names by
 * their full-name string. The flag given to the list's constructor fixes whether reference-check
 * problems are logged as warnings or as errors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;

namespace _3S.ElreVia.Utilities
{
    internal class AssemblyNameEqualityComparer : IEqualityComparer<AssemblyName>
    {
        public bool Equals(AssemblyName x, AssemblyName y)
        {
            // Two distinct AssemblyName objects with the same FullName count as equal.
            return x.FullName == y.FullName;
        }

        public int GetHashCode(AssemblyName obj)
        {
            // Hashes the same FullName string that Equals compares, so equal names always share a
            // hash.
            return obj.FullName.GetHashCode();
        }
    }

    internal struct LogEntry
    {
        internal readonly LogEntryType Type;
        internal readonly string Text;

        internal LogEntry(LogEntryType type, string text)
        {
            Type = type;
            Text = text;
        }
    }

    internal class LogEntryList : LList<LogEntry>
    {
        private readonly bool _bDisableReferenceChecks;

        public LogEntryList(bool bDisableReferenceChecks)
        {
            _bDisableReferenceChecks = bDisableReferenceChecks;

        }

        private void Add(LogEntryType type, string entry)
        {
            // Wraps the pair in a LogEntry and hands it to the single-argument Add overload.
            Add(new LogEntry(type, entry));
        }

        internal void AddWarning(string entry)
        {
            Add(LogEntryType.Warning, entry);
        }

        internal void AddError(string entry)
        {
            Add(LogEntryType.Error, entry);
        }

        internal void AddReferenceCheckProblem(string entry)
        {
            // True downgrades the problem to a warning; false records it as an error.
            if (_bDisableReferenceChecks)
                AddWarning(entry);
            else
                AddError(entry);
        }
        internal void AddInfo(string entry)
        {
            Add(LogEntryType.Info, entry);
        }
    }
}
