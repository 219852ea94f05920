/*
 * Stand-in for MDAutoDiscovery.dll, the storage vendor's native discovery library, which can't be
 * had here. It holds the one export that Program calls when it starts, isDllValid, so that the
 * library loads and answers. The build compiles it into libMDAutoDiscovery.so beside the exe,
 * the name under which Mono loads "MDAutoDiscovery.dll".
 */

/**
 * Answers 1 for a non-empty string and 0 otherwise; Program ignores the answer.
 */
int isDllValid(const char *dummyString)
{
    return dummyString != 0 && dummyString[0] != '\0';
}
