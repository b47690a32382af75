/*
 * Holds the data for one folder chart: sorted folder sizes with their labels, up to ten file
 * names, sizes and depths, folder and file counts and a parent size. Each value is read and
 * replaced through plain properties, and the collection getters return the stored list or array
 * itself, so callers edit it in place.
 */
using System;
using System.Collections.Generic;

namespace Disk_Monitor
{
    public class FolderChartDataClass : ICloneable
    {
        List<double> sortedFolderList = new List<double>();
        List<string> sortedFolderLabels = new List<string>();

        //put top 10 depths, filename, filesize in
        double[] Depths = new double[10];
        string[] FinalFileNames = new string[10];
        double[] FinalFileSizes = new double[10];
        private int folderCount;
        private int fileCount;
        private double parentSize;



        /// <summary>
        /// Method to clone the current summary object
        /// </summary>
        /// <returns>New cloned object</returns>
        public object Clone()
        {
            // MemberwiseClone copies field values only, so the clone shares the same lists and
            // arrays with this object, and changing an element through one shows in the other.
            return this.MemberwiseClone();
        }


        public double PARENT_SIZE
        {
            get { return parentSize; }
            set { parentSize = value; }
        }

        public List<String> FOLDERINFO_FOLDERNAMES
        {
            get { return sortedFolderLabels; }
            set { sortedFolderLabels = value; }
        }

        public string[] FOLDERINFO_FILENAMES
        {
            get { return FinalFileNames; }
            // The setter takes an array of any length, so the ten slots the field starts with are
            // not kept.
            set { FinalFileNames = value; }
        }

        public double[] FOLDERINFO_FILESIZES
        {
           get { return FinalFileSizes; }
           set { FinalFileSizes = value; }
        }

        public List<double> FOLDERINFO_FOLDERSIZES
       {
           get { return sortedFolderList; }
           set { sortedFolderList = value; }
       }


        public double[] FOLDERINFO_DEPTHS
        {
            get { return Depths; }
            set { Depths = value; }
        }

        /// <summary>
        /// Folder count property accessor
        /// </summary>
        public int FOLDERINFO_FOLDERCOUNT
        {
            get { return folderCount; }
            set { folderCount = value;  }
        }


        /// <summary>
        /// File count property accessor
        /// </summary>
        public int FOLDERINFO_FILECOUNT
        {
            get { return fileCount; }
            set { fileCount = value; }
        }



        /// <summary>
        /// Reset folder and file counts
        /// </summary>
        public void clearData (){
            // Only the two counts are reset; the parent size, the folder lists and the file arrays
            // keep their contents.
            folderCount = 0;
            fileCount = 0;
        }
    }
}
