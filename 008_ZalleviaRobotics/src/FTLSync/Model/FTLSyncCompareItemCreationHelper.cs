/*
 * Builds one flat, ordered list of comparison items from a local and a target project list,
 * matching projects by path without regard to case. Projects found on both sides are paired first,
 * and projects on only one side get an item with null on the missing side. The project items are
 * sorted by display name. Each one is then expanded into itself, its project-variables item if
 * any, and its program items. The case-insensitive path test and its matching hash code are shared
 * by the pairing loops and the set difference.
 */
using Zallevia.Robotics.FTLFileSystem.Comparer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zallevia.Robotics.FTLSync.Model
{
    using Zallevia.Robotics.FTLFileSystem;

    internal static class FTLSyncCompareItemCreationHelper
    {
        /// <summary>
        /// Example: local paths {"A", "b"} and target paths {"a", "C"} give a paired item (A, a), a
        /// local-only item for b and a target-only item for C, sorted by display name.
        /// </summary>
        internal static IReadOnlyList<FTLCompareItemBase> CreateCompareItems(IReadOnlyList<FTLProject> local, IReadOnlyList<FTLProject> target, CompareMode projectCompareMode)
        {
            List<FTLCompareItemBase> result = new List<FTLCompareItemBase>();

            List<FTLProjectCompareItem> tmpCompareItems = new List<FTLProjectCompareItem>();

            // Both lists must be non-null; two empty lists give an empty result.
            if (local == null || target == null)
            {
                throw new ArgumentNullException();
            } // if

            // Two nulls count as equal and a single null never matches; otherwise paths must match
            // ignoring case under the invariant culture.
            Func<FTLProject, FTLProject, bool> compareFtlProjectByPathOnly = new Func<FTLProject, FTLProject, bool>(
                delegate (FTLProject left, FTLProject right)
                {
                    if ((left == null) && (right == null))
                    {
                        return true;
                    } // if

                    if ((left == null) || (right == null))
                    {
                        return false;
                    } // if

                    if (ReferenceEquals(left, right))
                    {
                        return true;
                    } // if

                    if (!left.Path.Equals(right.Path, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    } // if

                    return true;
                } // !delegate
            ); // !Func

            Func<FTLProject, int> hashCodeDelegate = new Func<FTLProject, int>(
                delegate (FTLProject project)
                {
                    // Lowercasing before hashing keeps the hash consistent with the
                    // case-insensitive path test, which Except relies on; a null project hashes to
                    // 0.
                    return project?.Path.ToLowerInvariant().GetHashCode() ?? 0;
                } // !delegate
            ); // !Func

            // Pairs are keyed by the local project, and each loop takes the first project on the
            // other side with the same path.
            Dictionary<FTLProject, FTLProject> projects = new Dictionary<FTLProject, FTLProject>();
            foreach (FTLProject localProj in local)
            {
                FTLProject targetProj = target.FirstOrDefault(
                    delegate (FTLProject p)
                    {
                        return compareFtlProjectByPathOnly(localProj, p);
                    } // !delegate
                ); // !target.FirstOrDefault

                if (!(targetProj is null) && !projects.ContainsKey(targetProj))
                {
                    projects.Add(localProj, targetProj);
                } // if
            } // !foreach

            // This second pass works from the target side; the key check skips a local project the
            // first pass already paired, since Add would throw on a duplicate key.
            foreach (FTLProject targetProj in target)
            {
                FTLProject localProj = local.FirstOrDefault(
                    delegate (FTLProject p)
                    {
                        return compareFtlProjectByPathOnly(targetProj, p);
                    } // !delegate
                ); // !local.FirstOrDefault

                if (!(localProj is null) && !projects.ContainsKey(localProj))
                {
                    projects.Add(localProj, targetProj);
                } // if
            } // !foreach

            foreach (KeyValuePair<FTLProject, FTLProject> item in projects)
            {
                tmpCompareItems.Add(
                    new FTLProjectCompareItem(item.Key, item.Value, projectCompareMode)
                ); // !tmpCompareItems.Add
            } // !foreach

            GenericComparer<FTLProject> projectComparer = new GenericComparer<FTLProject>(
                delegate (FTLProject localProj, FTLProject targetProj)
                {
                    return compareFtlProjectByPathOnly(localProj, targetProj);
                }, // !delegate
                hashCodeDelegate
            ); // !new GenericComparer<FTLProject>

            // Except uses the path comparer and yields distinct elements, so two projects on one
            // side with the same path give only one one-sided item.
            IEnumerable<FTLProject> localonly = local.Except(target, projectComparer);
            IEnumerable<FTLProject> targetonly = target.Except(local, projectComparer);

            foreach (FTLProject localProject in localonly)
            {
                tmpCompareItems.Add(
                    new FTLProjectCompareItem(localProject, null, projectCompareMode)
                ); // !tmpCompareItems.Add
            } // !foreach

            foreach (FTLProject remoteProject in targetonly)
            {
                tmpCompareItems.Add(
                    new FTLProjectCompareItem(null, remoteProject, projectCompareMode)
                ); // !tmpCompareItems.Add
            } // !foreach

            // Target-only items have no local name, so they fall back to the remote name;
            // string.CompareTo is culture-sensitive, and null names sort last.
            tmpCompareItems = tmpCompareItems.OrderBy(
                x => (x.LocalDisplayName ?? x.RemoteDisplayName), new LocalDisplayNameComparer()
            ).ToList(); // !OrderBy.ToList


            foreach (FTLProjectCompareItem item in tmpCompareItems)
            {
                result.AddRange(
                    GetFlattenedCompareItems(item)
                ); // !AddRange
            } // !foreach

            return result;
        } // !CreateCompareItems

        /// <summary>
        /// Expands one project item into consecutive rows: the project, then its variables item
        /// when present, then its program items in their existing order.
        /// </summary>
        private static IReadOnlyList<FTLCompareItemBase> GetFlattenedCompareItems(FTLProjectCompareItem projCompareItem)
        {
            List<FTLCompareItemBase> projCompareItemList = new List<FTLCompareItemBase> { projCompareItem };

            if (projCompareItem.ProjectVariablesCompareItem != null)
            {
                projCompareItemList.Add(projCompareItem.ProjectVariablesCompareItem);
            } // if

            projCompareItemList.AddRange(
                projCompareItem.ProgramCompareItems
            ); // !AddRange

            return projCompareItemList;
        } // !GetFlattenedCompareItems

        /// <summary>
        /// Non-null strings sort before null ones, and two nulls compare equal.
        /// </summary>
        private class LocalDisplayNameComparer : IComparer<string>
        {
            /// <inheritdoc />
            public int Compare(string x, string y)
            {
                if (x == null && y == null)
                {
                    return 0;
                } // if

                if (x == null && y != null)
                {
                    return 1;
                } // if

                if (x != null && y == null)
                {
                    return -1;
                } // if

                return x.CompareTo(y);
            } // !Compare
        } // !LocalDisplayNameComparer
    } // !class
} // !namespace
