/*
 * Holds the display metadata of a data format (name, file type, extension, description, UI
 * visibility and a web-service flag). Every property getter and setter locks on the public
 * ClassLock, so callers can take the same lock to read or change several properties as one
 * consistent step.
 */
using System;
using Melmedex.EngineeringData.DataProvider;

namespace Melmedex.EngineeringData.Commands
{
    public class ReaderWriterDescription
    {
        private String _name = null;
        private String _format = null;
        private String _extension = null;
        private String _description = null;
        /// <summary>
        /// A new description starts as not a web service and shown in the UI, and neither
        /// constructor changes the web-service flag.
        /// </summary>
        private Boolean _isWebService = false;
        private Boolean _showInUI = true;
        /// <summary>
        /// This is public so outside code can hold it across several property calls, and the
        /// getters and setters lock on the same object.
        /// </summary>
        public readonly object ClassLock = new System.Object();

        public ReaderWriterDescription()
        {
        }
        /// <summary>
        /// Copies format details from formatInfo without taking ClassLock, because the object is
        /// not yet shared during construction.
        /// </summary>
        public ReaderWriterDescription(FormatInformation formatInfo)
        {
            _name = formatInfo.FormatName;
            _format = formatInfo.FileTypeName;
            _extension = formatInfo.FileExtension;
            _description = formatInfo.Description;
            // Internal formats are hidden from the UI, so the flag is the inverse of IsInternal.
            _showInUI = !formatInfo.IsInternal;
        }

        public String Name
        {
            get
            {
                lock(ClassLock)
                {
                    return _name;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _name = value;
                }
            }
        }

        public String Format
        {
            get
            {
                lock(ClassLock)
                {
                    return _format;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _format = value;
                }
            }
        }

        public String Extension
        {
            get
            {
                lock(ClassLock)
                {
                    return _extension;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _extension = value;
                }
            }
        }

        public String Description
        {
            get
            {
                lock(ClassLock)
                {
                    return _description;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _description = value;
                }
            }

        }

        public Boolean ShowInUI
        {
            get
            {
                lock(ClassLock)
                {
                    return _showInUI;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _showInUI = value;
                }
            }
        }

        public Boolean IsWebService
        {
            get
            {
                lock(ClassLock)
                {
                    return _isWebService;
                }
            }
            set
            {
                lock(ClassLock)
                {
                    _isWebService = value;
                }
            }
        }
    }
}
