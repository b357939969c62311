/*
 * Kinds of reference a parsed string can name. Object is 6, numbered after the DotD values 4 and
 * 5.
 */
using System;

namespace BellaVia.Storage
{
    public enum ParsedTypeFromStringValue
    {
        None = 0,
        Repository = 1,
        Project = 2,
        Sandbox = 3,
        Object = 6,
        ProjectDotD = 4,
        SandboxDotD = 5
    }
}
