/*
 * Declares a single lookup that returns the Node with a given Guid.
 */
using System;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    public interface INodeAccess
    {
        Node GetNodeById(Guid id);
    }
}
