using System;

namespace Jalderia.Common
{
    // Structure provides info about computers that should be imported from
    // AD container to Management Server directory. 
    // Computer that have corresponding role installed will be imported from AD.
    // You can specify several crawling rules for the same policy,
    // but different containers and roles.
    [Serializable]
    public struct JalderiaDomainComputerCrawlingRule
    {
        // Name of container
        public String container;

        // If true enumerate recursively.
        public bool recursive;
        
        // Role of computer to be imported from AD container.
        public JalderiaComputerRole role;
    }
}
