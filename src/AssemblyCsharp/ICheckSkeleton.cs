/*
 * Declares a comparison of two OrbbecUser values that yields an EventEnum.
 */
using Orbbec;

public interface ICheckSkeleton
{
    EventEnum compare(OrbbecUser cUser, OrbbecUser pUser);
}
