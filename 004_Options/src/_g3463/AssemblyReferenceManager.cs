/*
 * Keeps two parallel sets of assembly records, one used when DotNetReflection._g592 is set and one
 * used when DotNetReflection.ElvaLin_g591 is set. Each set has a map of every known record, a map
 * of the currently selected records and a lower-case name index. Initialize fills these from
 * TorbeLio._g2655 and TorbeLio._g2658 and then adds the core names that AddCoreAssemblies reads,
 * so it must run before any Reference method. Each Reference method rebuilds the shared assemblies
 * list from the core records plus selected, configured or project names, prepares each record, and
 * passes the qualifying ones to ExtractTypeInformation. Extraction runs on a worker thread while
 * the caller either polls or shows a modal dialog, and the extractionDone flag is the only signal
 * between them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App = CSharpToVBConverter.App;

namespace _g3463
{
    internal class AssemblyReferenceManager
    {
        public AssemblyReferenceManager()
        {
        }

        /// <summary>
        /// Loads both lists first, because each Load method clears the all-maps; the three core
        /// entries are added afterwards so they survive. The core entries go only into the
        /// all-maps, not into the selected maps or the lower-case indexes, so they reach the
        /// reference list through AddCoreAssemblies and not through the selection loops.
        /// </summary>
        public void Initialize()
        {
            LoadPrimaryAssemblies();
            LoadSecondaryAssemblies();

            if (!allPrimaryAssemblies.ContainsKey(DotNetReflection.ElvaLin_g586))
            {
                allPrimaryAssemblies.Add(DotNetReflection.ElvaLin_g586, new _g3250(DotNetReflection.ElvaLin_g586));
            }

            if (!allPrimaryAssemblies.ContainsKey("System"))
            {
                allPrimaryAssemblies.Add("System", new _g3250("System"));
            }

            if (!allSecondaryAssemblies.ContainsKey(DotNetReflection._g587))
            {
                allSecondaryAssemblies.Add(DotNetReflection._g587, new _g3250(DotNetReflection._g587));
            }
        }

        /// <summary>
        /// Shared result list that every Reference method clears and refills; the Assemblies
        /// property returns this same instance, so a caller holding it sees each rebuild.
        /// </summary>
        private readonly List<_g3250> assemblies = new List<_g3250>();

        public List<_g3250> Assemblies => assemblies;

        /// <summary>
        /// Linear scan that treats two records as the same when their _g207 values are equal under
        /// ==, so distinct instances with equal _g207 count as duplicates; this check keeps a core
        /// record from being added twice when it also appears in a selection.
        /// </summary>
        public bool ContainsAssembly(_g3250 assemblyInfo)
        {
            foreach (_g3250 tempAssemblyInfo in assemblies)
            {
                if (tempAssemblyInfo._g207 == assemblyInfo._g207)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keyed by exact full name; the records created here are reused by the selected map and by
        /// the Reference methods, so one name maps to one instance.
        /// </summary>
        private readonly Dictionary<string, _g3250> allPrimaryAssemblies = new Dictionary<string, _g3250>();

        private readonly Dictionary<string, _g3250> allSecondaryAssemblies = new Dictionary<string, _g3250>();

        /// <summary>
        /// Subset of allPrimaryAssemblies that holds the same instances; it is rebuilt by
        /// LoadPrimaryAssemblies and RefreshPrimaryAssemblies.
        /// </summary>
        private readonly Dictionary<string, _g3250> selectedPrimaryAssemblies = new Dictionary<string, _g3250>();

        private readonly Dictionary<string, _g3250> selectedSecondaryAssemblies = new Dictionary<string, _g3250>();

        // map full names that are lower case to full name
        private readonly Dictionary<string, string> primaryLowerCaseNames = new Dictionary<string, string>();

        /// <summary>
        /// Same lower-case index as the primary one, but for the secondary list; when two names
        /// differ only in case, the first one listed is kept.
        /// </summary>
        private readonly Dictionary<string, string> secondaryLowerCaseNames = new Dictionary<string, string>();

        /// <summary>
        /// Returns the stored spelling of a name whose lower-case form was indexed, using the
        /// primary index when _g592 is set, else the secondary index when ElvaLin_g591 is set;
        /// otherwise, or when the name is not indexed, the input comes back unchanged. For example,
        /// if the list held "System.Xml", the input "SYSTEM.XML" lowercases to "system.xml" and
        /// yields "System.Xml". When either flag is set, a null input throws at ToLower.
        /// </summary>
        public string GetCorrectedFullName(string fullName)
        {
            if (DotNetReflection._g592)
            {
                if (primaryLowerCaseNames.TryGetValue(fullName.ToLower(), out var tempName))
                {
                    return tempName;
                }

                return fullName;
            }

            if (DotNetReflection.ElvaLin_g591)
            {
                if (secondaryLowerCaseNames.TryGetValue(fullName.ToLower(), out var tempName))
                {
                    return tempName;
                }

                return fullName;
            }

            return fullName;
        }

        private void LoadPrimaryAssemblies()
        {
            // Clearing all three maps together keeps them consistent when this method runs again;
            // the check only skips the Clear calls when everything is already empty.
            if (selectedPrimaryAssemblies.Count > 0 || allPrimaryAssemblies.Count > 0 || primaryLowerCaseNames.Count > 0)
            {
                selectedPrimaryAssemblies.Clear();
                allPrimaryAssemblies.Clear();
                primaryLowerCaseNames.Clear();
            }

            foreach (string tempFullName in TorbeLio._g2655)
            {
                // One instance is shared by both maps, so a change made to it through one map is
                // visible through the other.
                _g3250 tempFullNameInfo = new _g3250(tempFullName);

                // The ContainsKey guards make duplicate names in the source list harmless: the
                // first occurrence wins, and later ones are skipped instead of throwing from Add.
                if (!allPrimaryAssemblies.ContainsKey(tempFullName))
                {
                    allPrimaryAssemblies.Add(tempFullName, tempFullNameInfo);
                }

                if (!selectedPrimaryAssemblies.ContainsKey(tempFullName))
                {
                    selectedPrimaryAssemblies.Add(tempFullName, tempFullNameInfo);
                }

                if (!primaryLowerCaseNames.ContainsKey(tempFullName.ToLower()))
                {
                    primaryLowerCaseNames.Add(tempFullName.ToLower(), tempFullName);
                }
            }
        }

        /// <summary>
        /// Mirror of LoadPrimaryAssemblies for TorbeLio._g2658 and the secondary maps.
        /// </summary>
        private void LoadSecondaryAssemblies()
        {
            if (selectedSecondaryAssemblies.Count > 0 || allSecondaryAssemblies.Count > 0 || secondaryLowerCaseNames.Count > 0)
            {
                selectedSecondaryAssemblies.Clear();
                allSecondaryAssemblies.Clear();
                secondaryLowerCaseNames.Clear();
            }

            foreach (string tempFullName in TorbeLio._g2658)
            {
                _g3250 tempFullNameInfo = new _g3250(tempFullName);

                if (!allSecondaryAssemblies.ContainsKey(tempFullName))
                {
                    allSecondaryAssemblies.Add(tempFullName, tempFullNameInfo);
                }

                if (!selectedSecondaryAssemblies.ContainsKey(tempFullName))
                {
                    selectedSecondaryAssemblies.Add(tempFullName, tempFullNameInfo);
                }

                if (!secondaryLowerCaseNames.ContainsKey(tempFullName.ToLower()))
                {
                    secondaryLowerCaseNames.Add(tempFullName.ToLower(), tempFullName);
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection from the current TorbeLio._g2655 while leaving
        /// allPrimaryAssemblies intact, so a name that is selected again gets back the record
        /// created earlier rather than a new one. Names not seen before are added to the all-map
        /// first so the indexer below cannot throw. The lower-case index is not updated here, so
        /// GetCorrectedFullName does not know these new names.
        /// </summary>
        public void RefreshPrimaryAssemblies()
        {
            selectedPrimaryAssemblies.Clear();

            HashSet<string> tempNameHash = new HashSet<string>();

            foreach (string tempFullName in TorbeLio._g2655)
            {
                tempNameHash.Add(tempFullName);

                if (!selectedPrimaryAssemblies.ContainsKey(tempFullName))
                {
                    if (!allPrimaryAssemblies.ContainsKey(tempFullName))
                    {
                        allPrimaryAssemblies.Add(tempFullName, new _g3250(tempFullName));
                    }

                    selectedPrimaryAssemblies.Add(tempFullName, allPrimaryAssemblies[tempFullName]);
                }
            }

            // Collects the selected keys that are absent from the current list and removes them in
            // a second pass, since a Dictionary cannot be modified while its Keys are being
            // enumerated.
            List<string> tempList = new List<string>();

            foreach (string tempFullName in selectedPrimaryAssemblies.Keys)
            {
                if (!tempNameHash.Contains(tempFullName))
                {
                    tempList.Add(tempFullName);
                }
            }

            foreach (string tempFullName in tempList)
            {
                selectedPrimaryAssemblies.Remove(tempFullName);
            }
        }

        /// <summary>
        /// Same rebuild as RefreshPrimaryAssemblies, applied to TorbeLio._g2658 and the secondary
        /// maps.
        /// </summary>
        public void RefreshSecondaryAssemblies()
        {
            selectedSecondaryAssemblies.Clear();

            HashSet<string> tempNameHash = new HashSet<string>();

            foreach (string tempFullName in TorbeLio._g2658)
            {
                tempNameHash.Add(tempFullName);

                if (!selectedSecondaryAssemblies.ContainsKey(tempFullName))
                {
                    if (!allSecondaryAssemblies.ContainsKey(tempFullName))
                    {
                        allSecondaryAssemblies.Add(tempFullName, new _g3250(tempFullName));
                    }

                    selectedSecondaryAssemblies.Add(tempFullName, allSecondaryAssemblies[tempFullName]);
                }
            }

            List<string> tempList = new List<string>();

            foreach (string tempFullName in selectedSecondaryAssemblies.Keys)
            {
                if (!tempNameHash.Contains(tempFullName))
                {
                    tempList.Add(tempFullName);
                }
            }

            foreach (string tempFullName in tempList)
            {
                selectedSecondaryAssemblies.Remove(tempFullName);
            }
        }

        /// <summary>
        /// Builds the reference list from the core records and then from the selected records of
        /// whichever list is active. With neither flag set, nothing is added, the list stays empty
        /// and no extraction thread starts.
        /// </summary>
        public void ReferenceSelectedAssemblies(bool option = false)
        {
            assemblies.Clear();

            AddCoreAssemblies();

            if (DotNetReflection._g592)
            {
                foreach (string tempFullName in selectedPrimaryAssemblies.Keys)
                {
                    if (!ContainsAssembly(selectedPrimaryAssemblies[tempFullName]))
                    {
                        assemblies.Add(selectedPrimaryAssemblies[tempFullName]);
                    }
                }
            }
            else if (DotNetReflection.ElvaLin_g591)
            {
                foreach (string tempFullName in selectedSecondaryAssemblies.Keys)
                {
                    if (!ContainsAssembly(selectedSecondaryAssemblies[tempFullName]))
                    {
                        assemblies.Add(selectedSecondaryAssemblies[tempFullName]);
                    }
                }
            }

            // Each record whose _g204 is false gets _g203 called first; only records that then
            // have ElvaLin_g206 false and ElvaLin_g201 true are passed on for extraction, so the
            // rest stay in the list without type extraction.
            List<_g3250> tempList = new List<_g3250>();

            foreach (_g3250 tempAssemblyInfo in assemblies)
            {
                if (!tempAssemblyInfo._g204)
                {
                    tempAssemblyInfo._g203();
                }

                if (!tempAssemblyInfo.ElvaLin_g206 && tempAssemblyInfo.ElvaLin_g201)
                {
                    tempList.Add(tempAssemblyInfo);
                }
            }

            ExtractTypeInformation(tempList);
        }

        /// <summary>
        /// Builds the reference list from the core records plus the names in _g3463._g3235._g2709.
        /// Each name goes through GetCorrectedFullName first, so a case variant of an indexed name
        /// reuses the existing record instead of creating a second key.
        /// </summary>
        public void ReferenceProjectAssemblies()
        {
            assemblies.Clear();

            AddCoreAssemblies();

            // Microsoft.VisualBasic.Compatibility is added only when App._g24 and _g592 are both
            // set and the name is already a key; it is added without a ContainsAssembly check,
            // right after the core records.
            if (App._g24 && DotNetReflection._g592 && allPrimaryAssemblies.ContainsKey("Microsoft.VisualBasic.Compatibility"))
            {
                assemblies.Add(allPrimaryAssemblies["Microsoft.VisualBasic.Compatibility"]);
            }

            foreach (string tempFullName in _g3463._g3235._g2709)
            {
                string tempCorrectedName = GetCorrectedFullName(tempFullName);

                if (DotNetReflection._g592)
                {
                    // An unknown name gets a new record in the all-map but not in the selected map
                    // or the lower-case index, so it is not part of later selection-based builds.
                    if (!allPrimaryAssemblies.ContainsKey(tempCorrectedName))
                    {
                        allPrimaryAssemblies.Add(tempCorrectedName, new _g3250(tempCorrectedName));
                    }

                    if (!ContainsAssembly(allPrimaryAssemblies[tempCorrectedName]))
                    {
                        assemblies.Add(allPrimaryAssemblies[tempCorrectedName]);
                    }
                }
                else if (DotNetReflection.ElvaLin_g591)
                {
                    if (!allSecondaryAssemblies.ContainsKey(tempCorrectedName))
                    {
                        allSecondaryAssemblies.Add(tempCorrectedName, new _g3250(tempCorrectedName));
                    }

                    if (!ContainsAssembly(allSecondaryAssemblies[tempCorrectedName]))
                    {
                        assemblies.Add(allSecondaryAssemblies[tempCorrectedName]);
                    }
                }
            }

            List<_g3250> tempList = new List<_g3250>();

            foreach (_g3250 tempAssemblyInfo in assemblies)
            {
                if (!tempAssemblyInfo._g204)
                {
                    tempAssemblyInfo._g203();
                }

                if (!tempAssemblyInfo.ElvaLin_g206 && tempAssemblyInfo.ElvaLin_g201)
                {
                    tempList.Add(tempAssemblyInfo);
                }
            }

            ExtractTypeInformation(tempList);
        }

        /// <summary>
        /// Indexes the all-maps directly, so it throws KeyNotFoundException unless Initialize has
        /// added the core keys first; it runs before the selection loops so the core records lead
        /// the list.
        /// </summary>
        private void AddCoreAssemblies()
        {
            if (DotNetReflection._g592)
            {
                assemblies.Add(allPrimaryAssemblies[DotNetReflection.ElvaLin_g586]);
                assemblies.Add(allPrimaryAssemblies["System"]);
            }
            else if (DotNetReflection.ElvaLin_g591)
            {
                assemblies.Add(allSecondaryAssemblies[DotNetReflection._g587]);
            }
        }

        /// <summary>
        /// Same as ReferenceSelectedAssemblies, except that each selected name is also ensured in
        /// the all-map before its record is added.
        /// </summary>
        public void ReferenceConfiguredAssemblies()
        {
            assemblies.Clear();

            AddCoreAssemblies();

            if (DotNetReflection._g592)
            {
                foreach (string tempFullName in selectedPrimaryAssemblies.Keys)
                {
                    if (!allPrimaryAssemblies.ContainsKey(tempFullName))
                    {
                        allPrimaryAssemblies.Add(tempFullName, new _g3250(tempFullName));
                    }

                    if (!ContainsAssembly(selectedPrimaryAssemblies[tempFullName]))
                    {
                        assemblies.Add(selectedPrimaryAssemblies[tempFullName]);
                    }
                }
            }
            else if (DotNetReflection.ElvaLin_g591)
            {
                foreach (string tempFullName in selectedSecondaryAssemblies.Keys)
                {
                    if (!allSecondaryAssemblies.ContainsKey(tempFullName))
                    {
                        allSecondaryAssemblies.Add(tempFullName, new _g3250(tempFullName));
                    }

                    if (!ContainsAssembly(selectedSecondaryAssemblies[tempFullName]))
                    {
                        assemblies.Add(selectedSecondaryAssemblies[tempFullName]);
                    }
                }
            }

            List<_g3250> tempList = new List<_g3250>();

            foreach (_g3250 tempAssemblyInfo in assemblies)
            {
                if (!tempAssemblyInfo._g204)
                {
                    tempAssemblyInfo._g203();
                }

                if (!tempAssemblyInfo.ElvaLin_g206 && tempAssemblyInfo.ElvaLin_g201)
                {
                    tempList.Add(tempAssemblyInfo);
                }
            }

            ExtractTypeInformation(tempList);
        }

        /// <summary>
        /// Written by the worker thread and read by the waiting caller through IsExtractionDone.
        /// </summary>
        private bool extractionDone = false;

        public bool IsExtractionDone()
        {
            return extractionDone;
        }

        /// <summary>
        /// Hand-off from ExtractTypeInformation to the worker thread; it is set before the thread
        /// starts so the worker sees the list.
        /// </summary>
        private List<_g3250> pendingAssemblies = null;

        /// <summary>
        /// Runs extraction on a new thread and then waits. When _g2952.ElvaLin_g2971 is set, the
        /// caller polls the flag every 200 ms; otherwise it shows a modal _g1990 owned by
        /// _g2952._g2969 and passes IsExtractionDone to it. A null or empty list starts no thread
        /// and leaves extractionDone at its previous value.
        /// </summary>
        private void ExtractTypeInformation(List<_g3250> assembliesToExtract)
        {
            if (assembliesToExtract != null && assembliesToExtract.Count > 0)
            {
                // Reset before starting the thread so the wait cannot see a true left over from an
                // earlier run.
                extractionDone = false;

                pendingAssemblies = assembliesToExtract;

                Thread tempThread = new Thread(ExtractTypeInformationWorker);
                tempThread.Start();

                if (_g2952.ElvaLin_g2971)
                {
                    while (!IsExtractionDone())
                    {
                        Thread.Sleep(200);
                    }
                }
                else
                {
                    string tempTitle = "Extracting .NET Type Information...";
                    string tempMessage = "Please wait for the extraction of .NET type information";

                    using (_g1990 tempForm = new _g1990(tempTitle, tempMessage, IsExtractionDone))
                    {
                        tempForm.ShowDialog(_g2952._g2969);
                    }
                }
            }
            else
            {
                pendingAssemblies = null;
            }
        }

        /// <summary>
        /// Calls _g3262 on every pending record before calling _g3263 on any of them, so the second
        /// pass starts only after the first pass has finished for the whole set.
        /// </summary>
        private void ExtractTypeInformationWorker()
        {
            try
            {
                if (pendingAssemblies == null || pendingAssemblies.Count == 0)
                {
                    return;
                }

                foreach (_g3250 tempAssembly in pendingAssemblies)
                {
                    tempAssembly._g3262();
                }

                foreach (_g3250 tempAssembly in pendingAssemblies)
                {
                    tempAssembly._g3263();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Set in finally so the waiting caller is released even after the early return or
                // an exception swallowed by the empty catch; an exception still stops the
                // remaining records from being processed.
                extractionDone = true;
            }
        }
    }
}
