/*
 * Carries the Polyflow run settings from the task creator to the solver task: argument list,
 * thread count, and data and listing file names, added to the working directory and update options
 * kept by the base class. The argument list is copied on the way in and again on every read of
 * Arguments. Neither the caller's sequence nor a returned list can therefore change the stored
 * one.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Polyflow
{
    public class PolySolverTaskStartTag : SolverTaskStartTag
    {
        #region Private Fields (4) 

        private IEnumerable<string> _args;
        private int _numThreads;
        private readonly string datFileName;
        private readonly string lstFileName;

        #endregion Private Fields 

        #region Public Constructors (1) 

        public PolySolverTaskStartTag(String workingDirectory, IEnumerable<string> args, int numThreads, UpdateOptions updateOptions, string datFileName, string lstFileName)
            : base(workingDirectory, updateOptions)
        {
            // Null becomes an empty list, so Arguments and ArgumentsAsString never see null.
            if (null != args)
                _args = new List<string>(args);
            else
                _args = new List<string>();
            _numThreads = numThreads;
            this.datFileName = datFileName;
            this.lstFileName = lstFileName;
        }

        #endregion Public Constructors 

        #region Public Properties (5) 

        public IEnumerable<string> Arguments
        {
            get { return new List<string>(_args); }
        }


        /// <summary>
        /// Joins the arguments with single spaces and trims the end. For example, ["-i", "run.dat"]
        /// gives "-i run.dat", and no arguments give an empty string.
        /// </summary>
        public string ArgumentsAsString
        {
            get
            {
                string args = string.Empty;
                foreach (string st in _args)
                {
                    args += st + " ";
                }
                return args.TrimEnd();
            }
        }



        public int NumThreads
        {
            get { return _numThreads; }
        }

        public string DatFileName
        {
            get { return this.datFileName; }
        }

        public string LstFileName
        {
            get { return this.lstFileName; }
        }

        #endregion Public Properties 
    }
}
